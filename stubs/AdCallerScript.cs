// Stand-in for the ad caller (an ad service): only the flags that GameManager raises to ask for
// an interstitial or a video ad. No ad is shown here.
using UnityEngine;

public class AdCallerScript : MonoBehaviour
{
    public static bool showInterstitial;
    public static bool showVideo;
}
