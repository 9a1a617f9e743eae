// Stand-in for the AdColony ad service (not rebuilt): written for this project; only the members the game's code calls.
// No ad is ever shown: PlayV4VCAd reports at once that none was watched.
using System;

public class AdColonyManager
{
    static AdColonyManager instance;

    public static AdColonyManager Instance
    {
        get
        {
            if (instance == null) instance = new AdColonyManager();
            return instance;
        }
    }

    public void PlayV4VCAd(Action onStart, Action<bool> onEnd)
    {
        if (onEnd != null) onEnd(false);
    }
}
