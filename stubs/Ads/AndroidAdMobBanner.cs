// Stand-in for Stan's Assets AdMob banner component (base of the game's MyAdmob): show and hide are logged.
using UnityEngine;

public class AndroidAdMobBanner : MonoBehaviour
{
    public void ShowBanner()
    {
        Debug.Log("[AdMob] banner shown");
    }

    public void HideBanner()
    {
        Debug.Log("[AdMob] banner hidden");
    }
}
