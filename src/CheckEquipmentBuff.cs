/*
 * Shows _AlertObj while MyUtil.GetEquipItemBuffState returns false, and hides it otherwise. Awake
 * stores the instance in Singleton so other code can rerun the check, and Start runs the first
 * check after half a second.
 */
using UnityEngine;
using System.Collections;

public class CheckEquipmentBuff : MonoBehaviour {

    public static CheckEquipmentBuff Singleton;
    public GameObject _AlertObj;

    void Awake() {
        Singleton = this;
    }

	// Use this for initialization
	IEnumerator Start () {

        yield return new WaitForSeconds(0.5f);
        CheckBuffDone();
	}

    public void CheckBuffDone() {

        if (MyUtil.GetEquipItemBuffState() == false)
        {
            _AlertObj.SetActive(true);
        }
        else
        {
            _AlertObj.SetActive(false);
        }
    }
}
