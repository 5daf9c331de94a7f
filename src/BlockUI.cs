/*
 * Exposes SimpleScript.SendEmail as a public method that a UI event can call.
 */
using UnityEngine;

public class BlockUI : MonoBehaviour {
	
    public void Email() {
        SimpleScript.SendEmail();
    }
}
