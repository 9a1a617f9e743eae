// Stand-in for the engine's UI module (UnityEngine.UI, engine code, not available): written for this project; only the members the game's code calls.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }
}
