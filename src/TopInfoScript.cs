/*
 * Shows the user's coin and cash totals with thousands separators, refreshing whenever UserMgr
 * raises ReloadTopInfo; the handler is removed on destroy.
 */
using UnityEngine;

public class TopInfoScript : MonoBehaviour {

    public UILabel _CoinLabel;
    public UILabel _CashLabel;

    void Start()
    {
        // Without a UserMgr, the labels are never filled and no handler is subscribed.
        if(UserMgr.Singleton != null)
        {
            SetInfo();
            UserMgr.ReloadTopInfo += SetInfo;
        }
    }

    void SetInfo()
    {
        if(_CoinLabel != null)
        {
            _CoinLabel.text = UserMgr.Singleton._Coin.ToString("n0");
        }

        if (_CashLabel != null)
        {
            _CashLabel.text = UserMgr.Singleton._Cash.ToString("n0");
        }
    }

    protected void OnDestroy()
    {
        UserMgr.ReloadTopInfo -= SetInfo;
    }
}
