/*
 * Records the configured event code through MyUtil.AddEventCode whenever this component is
 * disabled or destroyed.
 */
using UnityEngine;

public class SaveTutorialCode : MonoBehaviour {

    public string _SaveTutorialCode;

    protected void OnDisable()
    {
        SaveCode();
    }

    protected void OnDestroy()
    {
        SaveCode();
    }

    void SaveCode()
    {
        MyUtil.AddEventCode(_SaveTutorialCode);
    }
}
