/*
 * Button handlers that create a prefab under a given parent, or under the main UI while destroying
 * an optional UI object.
 */
using UnityEngine;

public class MyButtonScript : MonoBehaviour
{
    // Use this for initialization
	void Start ()
    {

	}


    public void MakePrefabs(GameObject Target, GameObject Parent)
    {
        SimpleScript.MakeObjectWithParent(Target, Parent);
    }

    public void MakePrefabsToMainUIWithDestroyUI(GameObject Target, GameObject DestroyUI)
    {
        SimpleScript.MakeObjectWithParent(Target, MyUtil.GetMainUI());
        if (DestroyUI != null) Destroy(DestroyUI);
    }
}
