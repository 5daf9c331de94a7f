/*
 * Type FI shows the _FI panel and destroys the whole object after one second, while any other type
 * shows _FO and stays. SetScreenTouch disables the colliders on both panels.
 */
using UnityEngine;

public class FIFO : MonoBehaviour
{
    public FIFOType _Type;
    public GameObject _FI;
    public GameObject _FO;

    void Start()
    {
        if (_Type == FIFOType.FI)
        {
            _FI.SetActive(true);
            Invoke("DestroyUI", 1.0f);
        }
        else
        {
            _FO.SetActive(true);
        }
    }

    public void SetScreenTouch()
    {
        _FO.GetComponent<BoxCollider>().enabled = false;
        _FI.GetComponent<BoxCollider>().enabled = false;
    }

    void DestroyUI()
    {
        Destroy(gameObject);
    }
}
