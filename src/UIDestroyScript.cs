/*
 * Destroys its own game object when DestroyUI is called.
 */
using UnityEngine;

public class UIDestroyScript : MonoBehaviour {

    void Start()
    {
    }

    public void DestroyUI()
    {
        Destroy(gameObject);
    }
}
