// Stand-in for the ad service's bridge: the game raises its flags and this logs each request and
// clears it. It shows no ad and never reports a finished video, so no reward is ever granted.
using UnityEngine;

public class appodeal_show : MonoBehaviour
{
    public static bool show_appo;
    public static bool show_banner;
    public static bool hide_banner;

    public static void Appodeal_show_ad(int type) => Debug.Log("ad service: ad of type " + type + " requested, none shown");

    void Update()
    {
        if (show_appo) Debug.Log("ad service: video requested, none shown");
        if (show_banner) Debug.Log("ad service: banner requested, none shown");
        if (hide_banner) Debug.Log("ad service: banner hidden");
        show_appo = show_banner = hide_banner = false;
    }
}
