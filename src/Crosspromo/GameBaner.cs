using UnityEngine;
using UnityEngine.UI;

namespace Crosspromo
{
    public class GameBaner : MonoBehaviour
    {
        string link;        
        Image image;

        /// <summary>
        /// Caches this object's Image so BuildIcon can set its sprite; BuildIcon must run after
        /// Awake.
        /// </summary>
        public void Awake()
        {
            image = GetComponent<Image>();
        }

        public void BuildIcon(Sprite sprite, string game_link)
        {
            link = game_link;
            image.sprite = sprite;
        }

        /// <summary>
        /// Opens the link stored by the latest BuildIcon call.
        /// </summary>
        public void Open()
        {
            Application.OpenURL(link);
        }
    }
}
