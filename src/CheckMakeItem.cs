/*
 * Shows _MakeItemAlert with the held count of Item_000020 as a percent of the user's _MaxBP,
 * capped at 100; below 100 the alert hides itself ten seconds later. Start runs the check after a
 * quarter second, and Singleton lets other code rerun it.
 */
using UnityEngine;
using System.Collections;
using System;

public class CheckMakeItem : MonoBehaviour {

    public GameObject _MakeItemAlert;
    public static CheckMakeItem Singleton;

    void Awake() {
        Singleton = this;
    }

	// Use this for initialization
	IEnumerator Start () {

        yield return new WaitForSeconds(0.25f);
        CheckMakeItemAlert();
	}
	
	public void CheckMakeItemAlert()
    {

        // These early returns leave the alert and any pending hide timer as they were.
        if ((int)UserMgr.Singleton._MyBlackSmith._Stamina <= 0)
            return;

        int HaveValue = MyUtil.GetItemCountFromInventory("Item_000020");

        if (HaveValue == 0)
            return;

        int MaxValue = (int)UserMgr.Singleton._MakeItemData._MaxBP;

        // Example: 30 held against 60 gives 50, shown as "50%"; 90 held gives 150, cut to 100
        // below; a _MaxBP of 0 gives infinity, which is also cut to 100.
        float percent = (float)HaveValue / (float)MaxValue * 100f;

        percent = Math.Min(percent, 100);

        _MakeItemAlert.SetActive(true);
        _MakeItemAlert.transform.FindChild("Value").GetComponent<UILabel>().text = percent.ToString("n0") + "%";

        // Stopping by name cancels an earlier HideObj, so a rerun restarts the ten seconds; at 100
        // percent no timer starts and the alert stays up.
        StopCoroutine("HideObj");

        if (percent < 100)
            StartCoroutine("HideObj", _MakeItemAlert);
    }

    IEnumerator HideObj(GameObject sender) {

        yield return new WaitForSeconds(10);
        sender.SetActive(false);
    }
}
