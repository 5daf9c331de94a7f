/*
 * Shows the inherited banner at start unless MyUtil.CheckNoAdMob is true; OnDestroy hides it only
 * if it was shown.
 */
using UnityEngine;

public class MyAdmob : AndroidAdMobBanner
{
    bool _ShowAd;

    void Start()
    {
        if (!MyUtil.CheckNoAdMob())
        {
            ShowBanner();
            _ShowAd = true;
        }
    }


    void OnDestroy()
    {
        if (_ShowAd)
        {
            HideBanner();
        }
    }
}
