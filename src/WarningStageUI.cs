/*
 * Entry warning popup: continuing destroys it and cancelling sets _isCancel, and StageSlot.CheckUI
 * polls both.
 */
using UnityEngine;
using I2.Loc;

public class WarningStageUI : MonoBehaviour
{
    /// <summary>
    /// 입장 취소했는지 체크
    /// </summary>
    public bool _isCancel = false;

    void Start()
    {
    }

    public void TouchGoOn()
    {
        Destroy(gameObject);
    }

    public void TouchCancel()
    {
        _isCancel = true;
    }
}
