/*
 * Groups the SkillObj children of one skill, gives each the same timing and camera-shake settings,
 * and plays them as one effect. Awake collects the children once through SetMark and subscribes
 * Hide to MainSceneMgr.MyDestroyObject; OnDestroy removes that handler again. Each time the object
 * is enabled, all children are hidden and the OnSkillMark coroutine turns them on one at a time,
 * then deactivates the whole skill after a fixed wait. SetTarget places the skill on a target when
 * _MoveToTarget is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// 여러 Skillobj들을 모아놓은 하나의 스킬

public class SkillParent:MonoBehaviour
{
    /// <summary>
    /// Set by SetTarget, but not read anywhere else in this class.
    /// </summary>
    [HideInInspector]
    public Transform _Target;

    [Header("Hit트리거 나타나는 시간")]
    public float _HitStartDelay;

    [Header("Hit트리거가 유지되는 시간")]
    public float _HitDuraion;

    [Header("Hit트리거가 깜빡 거리는 타이밍(0이면 깜빡거리지 않는다, 독 같은 스킬에 사용)공격 속도")]
    public float _HitATKSpeed;

    [Header("Skill이 시전될때 카메라가 흔들림")]
    public bool _ShakeCam;

    [Header("Mark Sprite의 위치가 수치만큼 랜덤으로 재조정된다.")]
    public float _RandomPosition;

    [Header("스킬이 랜덤으로 회전한다.")]
    public bool _RandomRotate;

    [Header("스킬 오브젝트가 Target위치로 자동으로 이동한다.")]
    public bool _MoveToTarget;

    private SkillObj[] _SkillObjList;

    /// <summary>
    /// Delay in seconds between turning on one child and the next in OnSkillMark.
    /// </summary>
    [Header("랜덤으로 스킬 오브젝트들이 On된다.(켜지는 시간)")]
    public float _RandomSkillOn;

    [Header("스킬 자체가  Hide되는 시간")]
    public float _HideTime;

    /// <summary>
    /// Fixed at 2 seconds. It is passed to every SkillObj and also added to the final wait before
    /// the skill disables itself.
    /// </summary>
    private float _MarkSpriteHideTime = 2.0f;

    void Awake()
    {
        // Must run before AllSkillObjHide in OnEnable reads _SkillObjList. Awake runs first, so
        // the list is filled by then.
        SetMark();

        MainSceneMgr.MyDestroyObject += Hide;
    }

    void OnEnable()
    {
        AllSkillObjHide();

        StartCoroutine("OnSkillMark");
    }

    void Start()
    {
        SetRandomRotate();
    }

    void AllSkillObjHide()
    {
        for (int i = 0; i < _SkillObjList.Length; i++)
        {
            _SkillObjList[i].gameObject.SetActive(false);
        }
    }

    public SkillObj[] GetSkillObjList()
    {
        return _SkillObjList;
    }

    // 순차적으로 Skillobj들을 하나씩 켜고 스킬을 종료한다.
    IEnumerator OnSkillMark()
    {
        // Taken before the shuffle call, so the first child returned by GetComponentsInChildren
        // appears at once, whatever the shuffled order.
        Transform _FirstObj = _SkillObjList[0]._transform;

        SimpleScript.ShuffleArray<SkillObj>(_SkillObjList);

        _FirstObj.gameObject.SetActive(true);
        
        for (int i = 0; i < _SkillObjList.Length; i++ )
        {
            _SkillObjList[i].gameObject.SetActive(true);

            yield return new WaitForSeconds(_RandomSkillOn);
        }

        // Example: 3 children at 0.5 s each, plus the 2 s mark time and a _HideTime of 1 s, give
        // 4.5 s from enable to deactivation.
        yield return new WaitForSeconds(_MarkSpriteHideTime + _HideTime);

        this.gameObject.SetActive(false);

    }

    //랜덤으로 Rotate 값을 준다.(마법진이 회전하는 느낌)
    void SetRandomRotate()
    {
        if (!_RandomRotate)
            return;

        // This is the integer overload of Random.Range, so the yaw is a whole degree from 1 to
        // 359.
        transform.eulerAngles = new Vector3(0, UnityEngine.Random.Range(1, 360), 0);
    }

    // Skillobj의 정보를 초기 셋팅하고, MoveToTarget이 true일때는 랜덤한 위치로 흩어 놓는다.
    void SetMark()
    {
        _SkillObjList = GetComponentsInChildren<SkillObj>();

        for (int i = 0; i < _SkillObjList.Length; i++)
        {
            _SkillObjList[i].SetSkillTime(
                _MarkSpriteHideTime, 
                _HitStartDelay, 
                _HitDuraion,
                _ShakeCam,
                _HitATKSpeed);
        }

        // Children are scattered only when both settings allow it. Children named "Hold" keep
        // their position but are still deactivated.
        if (_MoveToTarget && _RandomPosition > 0)
        {
            for (int i = 0; i < _SkillObjList.Length; i++)
            {
                if (_SkillObjList[i].name != "Hold")
                {
                    Vector3 temp = _SkillObjList[i].transform.localPosition;

                    // Each offset stays in the local x/z plane, within plus or minus
                    // _RandomPosition.
                    temp.x += UnityEngine.Random.Range(-_RandomPosition, _RandomPosition);
                    temp.z += UnityEngine.Random.Range(-_RandomPosition, _RandomPosition);

                    _SkillObjList[i].transform.localPosition = temp;
                }
                _SkillObjList[i].gameObject.SetActive(false);
            }
        }
    }

    public void SetTarget(Transform Target)
    {
        _Target = Target;
        if (_MoveToTarget)
        {
            // Only the position is copied, so the yaw from SetRandomRotate is kept.
            transform.position = Target.position;
        }
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }

    protected void OnDestroy()
    {
        MainSceneMgr.MyDestroyObject -= Hide;
    }
}
