/*
 * Destroys whichever GameObject a UI event passes in as its sender.
 */
using UnityEngine;

public class DestroyUIScript : MonoBehaviour {

    public void DestroyUI(GameObject sender)
    {
        Destroy(sender);
    }
}
