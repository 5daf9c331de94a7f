/*
 * On each enable, tilts the object back 45 degrees and stretches its depth to 1.5 times its first
 * recorded scale.
 */
using UnityEngine;

public class SetTopViewScript : MonoBehaviour {

    private Vector3 _OriginScale = new Vector3(0.0f, 0.0f, 0.0f);

    protected void OnEnable()
    {
        transform.localEulerAngles = new Vector3(-45.0f, 0.0f, 0.0f); ;

        // A zero x means no scale has been recorded yet.
        if (_OriginScale.x == 0.0f)
        {
            _OriginScale = transform.localScale;
        }

        Vector3 TempVec = _OriginScale;
        TempVec.z = _OriginScale.z * 1.5f;

        if (transform.localScale.z >= 1.5)
        {
            return;
        }

        transform.localScale = TempVec;
    }
}
