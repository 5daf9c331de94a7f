/*
 * Reveals a set of prepared objects one after another behind a fading ground marker, then destroys
 * itself. Awake hides the objects and makes the marker transparent. Start subscribes Die to
 * MainSceneMgr.MyDestroyObject and runs setup, so SetShooter and SetTarget must be called before
 * Start to affect placement and rotation. StartSkill fades the marker in, waits, starts its
 * fade-out, and then activates the objects at _ObjectOnTime intervals. Removal comes from a fixed
 * timer, from polling until no children remain, or from the scene event, and Die always
 * unsubscribes before destroying.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 미리 완성된 오브젝트를 껐다가 순서에 따라 킨다.
/// </summary>
public class Skill_ObjectOn : MyClass
{
    //시전자
    [HideInInspector]
    public Transform _Shooter;

    //타겟 자동 추적
    [Header("자동으로  타겟의 위치로 이동한다")]
    public bool _AutoTarget;

    /// <summary>
    /// Set through SetTarget and read only by CheckAutoTarget at start.
    /// </summary>
    private Transform _Target;

    //오브젝트 리스트
    [Header("오브젝트 리스트")]
    public GameObject[] _ObjList;

    //파티클 각도 무작위
    [Header("무작위 각도")]
    public bool _RandomAngle;

    //시전자의 각도를 따라간다.
    [Header("스킬을 쓰는 캐릭터의 각도를 따라간다")]
    public bool _LocalAngle;

    //오브젝트가 켜지는 시간
    [Header("오브젝트가 켜지는 시간")]
    public ObscuredFloat _ObjectOnTime;

    //true = 무작위로 켜진다.
    [Header("true = 무작위로 켜진다.")]
    public ObscuredBool _RandomObjectOn;

    //마커의 이펙트를 천천히 사라지게 한다.
    [HideInInspector]
    private Material[] _MarkMat;

    //진동을 추가 시킨다.
    [Header("0=진동 없음 ,1=강한 진동 3= 약한 진동 4..5..6")]
    public float _ShakeCam;

    //삭제 시간
    [Header("삭제 시간, 0=자식 오브젝트가 없으면 자동 삭제")]
    public float _DestroyTime;

    /// <summary>
    /// Optional Mark child. When it is absent, the marker fades are skipped and the objects start
    /// appearing at once.
    /// </summary>
    private Transform _Mark;

    //================================================
    private void Awake()
    {
        _Mark = _transform.FindChild("Mark");

        //오브젝트 숨기기
        for (int i = 0; i < _ObjList.Length; i++)
        {
            _ObjList[i].SetActive(false);
        }

        SetMarkMat();
    }

    public void SetShooter(Transform sender)
    {
        _Shooter = sender;
    }

    public void SetTarget(Transform sender)
    {
        _Target = sender;
    }

    /// <summary>
    /// 마크 재질 설정
    /// </summary>
    private void SetMarkMat()
    {
        if (_Mark == null)
            return;

        // Renderer.material gives each renderer its own material instance, so tint changes here
        // affect only this skill. The first child's tint with alpha 0 is applied to all of them,
        // so Mark needs at least one child.
        _MarkMat = new Material[_Mark.childCount];

        for (int i = 0; i < _Mark.childCount; i++)
        {
            _MarkMat[i] = _Mark.GetChild(i).GetComponent<Renderer>().material;
        }

        Color _MarkColor = _MarkMat[0].GetColor("_TintColor");
        _MarkColor.a = 0;

        for (int i = 0; i < _Mark.childCount; i++)
        {
            _MarkMat[i].SetColor("_TintColor", _MarkColor);
        }
    }

    private void Start()
    {
        // Subscribing lets a scene-wide destroy reach this object; Die removes the handler so the
        // event keeps no reference to a destroyed object.
        MainSceneMgr.MyDestroyObject += Die;
        DoStart();
    }

    private void DoStart()
    {
        //자동 타겟이 설정되어있으면 타겟의 좌표로 이동한다.
        CheckAutoTarget();
        CheckLocalAngle();
        // StartSkill runs alongside the removal coroutine. A _DestroyTime of 0 polls for children;
        // any other value destroys the object after that many seconds, even if objects are still
        // being revealed.
        StartCoroutine("StartSkill");

        //일정 시간 후 삭제
        if (_DestroyTime == 0)
            //자식 오브젝트가 없으면 자동 삭제
            StartCoroutine("CheckChildCount");
        else
            StartCoroutine("DestroyObj");
    }

    //=========================================
    //자동 타겟 설정
    //=========================================
    private void CheckAutoTarget()
    {
        if (_AutoTarget && _Target != null)
        {
            Vector3 _Position = _Target.transform.position;
            // The target's height is dropped, so the skill is placed at y 0 under the target.
            _Position.y = 0;
            _transform.position = _Position;
        }
    }

    //=========================================
    //나의 각도를 시전자에 맞춘다..
    //=========================================
    private void CheckLocalAngle()
    {
        if (_LocalAngle && _Shooter != null)
        {
            _transform.eulerAngles = _Shooter.eulerAngles;
        }
    }

    //=========================================
    //자식 오브젝트가 없으면 자동 삭제
    //=========================================
    private IEnumerator CheckChildCount()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);

            // Polled every 0.1 seconds, so once all children are gone the skill removes itself.
            if (_transform.childCount == 0)
            {
                Die();
            }
        }
    }

    private void Die()
    {
        MainSceneMgr.MyDestroyObject -= Die;
        Destroy(_gameObject);
    }

    private IEnumerator DestroyObj()
    {
        yield return new WaitForSeconds(_DestroyTime);

        Die();
    }

    /// <summary>
    /// 사용 방법에 따라.. => 파괴 구조 망각..
    /// </summary>
    /// <returns></returns>
    private IEnumerator StartSkill()
    {
        //마커 서서히 켜짐========================
        if (_Mark != null)
        {
            float _Alpha = 0;
            Color _MarkColor = _MarkMat[0].GetColor("_TintColor");

            while (true)
            {
                // Alpha rises by 0.02 per material, so the materials in one pass differ slightly.
                // Example with 2 mark materials: each pass adds 0.04, which gives about 25 passes
                // of 0.01 seconds before alpha exceeds 1.
                for (int i = 0; i < _MarkMat.Length; i++)
                {
                    _MarkColor.a = _Alpha;
                    _MarkMat[i].SetColor("_TintColor", _MarkColor);
                    _Alpha += 0.02f;
                }

                yield return new WaitForSeconds(0.01f);

                //끝
                if (_Alpha > 1)
                    break;
            }

            // The marker stays fully visible for 0.5 seconds, then fades out in parallel while the
            // objects appear.
            yield return new WaitForSeconds(0.5f);
            StartCoroutine("HideMark");
        }
        //========================================

        //오브젝트 등장===============
        // 오브젝트가 순서대로 나타난다.
        // 섞어준다.
        if (_RandomObjectOn == true)
            SimpleScript.ShuffleArray(_ObjList);

        // With _RandomObjectOn the list is shuffled in place first, which changes the reveal
        // order. Each object triggers a camera shake of strength _ShakeCam when that is nonzero,
        // gets a random Y angle when _RandomAngle is set, and is followed by a _ObjectOnTime wait.
        for (int i = 0; i < _ObjList.Length; i++)
        {
            if (_ShakeCam != 0)
                ShakeCamera._myShakeCam.StartShake(_ShakeCam, _transform.position);

            _ObjList[i].SetActive(true);

            if (_RandomAngle)
            {
                _ObjList[i].transform.eulerAngles = new Vector3(0, Random.Range(0, 360), 0);
            }

            yield return new WaitForSeconds(_ObjectOnTime);
        }
    }

    /// <summary>
    /// 마커 숨기기
    /// </summary>
    private IEnumerator HideMark()
    {
        float _Alpha = 0;
        Color _MarkColor = _MarkMat[0].GetColor("_TintColor");
        // The fade-out starts from 1 and lowers alpha per material, the reverse of the fade-in in
        // StartSkill.
        _Alpha = 1;

        while (true)
        {
            for (int i = 0; i < _MarkMat.Length; i++)
            {
                _MarkColor.a = _Alpha;
                _MarkMat[i].SetColor("_TintColor", _MarkColor);
                _Alpha -= 0.02f;
            }

            yield return new WaitForSeconds(0.01f);

            //끝
            if (_Alpha < 0)
                break;
        }
    }
} // End Of Class ===================================================
