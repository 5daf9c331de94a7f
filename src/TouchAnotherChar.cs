/*
 * Shows another player's nickname and, on touch, opens an AnotherPlayerUI under the main UI with
 * the stored player. SetServerPlayer must run before any touch.
 */
using UnityEngine;

public class TouchAnotherChar : MonoBehaviour
{
    public ServerPlayer _PlayerData;
    public UILabel _Nick;

    public void SetServerPlayer(ServerPlayer PlayerData)
    {
        _PlayerData = PlayerData;
        _Nick.text = _PlayerData.Nick;
    }

    public void TouchBtn()
    {
        GameObject AnotherPlayerUI = SimpleScript.MakeObjectWithParent("UI/Lobby/AnotherPlayerUI", MyUtil.GetMainUI());
        AnotherPlayerUI.GetComponent<AnotherPlayerUI>().SetServerPlayer(_PlayerData);
        
    }
}
