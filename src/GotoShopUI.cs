/*
 * Prompt that tells the player which currency is short. On confirm it opens the coin and crystal
 * shop with that type, then removes itself.
 */
using UnityEngine;

public class GotoShopUI : MonoBehaviour
{
    GotoShopType _Type;
    public UILabel _Text;
    public void SetType(GotoShopType type)
    {
        _Type = type;

        ShowText();
    }

    void ShowText()
    {
        // Only Cash and Coin set text; any other type leaves the label unchanged.
        if(_Type == GotoShopType.Cash)
        {
            _Text.text = MyUtil.GetLocalizeTextWithKey("GotoShop_Text_2");
        }
        else if(_Type == GotoShopType.Coin)
        {
            _Text.text = MyUtil.GetLocalizeTextWithKey("GotoShop_Text_1");
        }
    }

    public void DestroyUI()
    {
        Destroy(this.gameObject);
    }

    public void GoToShop()
    {
        GameObject _CoinCrystalShop =  SimpleScript.MakeObjectWithParent("UI/Lobby/Shop/CoinCrystalShopUI", MyUtil.GetMainUI());
        // The enum name is passed as a string, so the shop receives "Cash" or "Coin".
        _CoinCrystalShop.GetComponent<CoinCrystalShopUI>().SetShopType(_Type.ToString());

        Destroy(this.gameObject);
    }
}
