using UnityEngine;
using System.Collections;

/// <summary>
/// Manager of the "NextMap" scene, which every battle map passes through: it loads the battle
/// scene, which builds the map from MainSceneMgr._StageData.
/// </summary>
public class NextMapMgr : MonoBehaviour
{
    /// <summary>
    /// Shows the loading screen; the lobby and stage clear turn it on, a league match off.
    /// </summary>
    public static bool _LoadingOn = true;

    public GameObject _LoadingUI;

    IEnumerator Start()
    {
        _LoadingUI.SetActive(_LoadingOn);
        yield return null;

        yield return Application.LoadLevelAsync("MainScene");
    }
}
