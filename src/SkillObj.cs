/*
 * Plays a skill effect in phases each time its object is enabled. It fades a group of mark sprites
 * in, then after a set time fades them out, shows the skill visual and opens a hit box.
 * SetSkillTime finds the Mark, Hit and SkillObj children, hides them and stores the timings. The
 * hit box opens after a delay and stays open for a fixed duration; with a positive attack speed,
 * it is refreshed periodically under a new unit ID.
 */
using UnityEngine;
using System.Collections;

public class SkillObj : MyClass
{
    //이펙트를 천천히 사라지게 한다.
    private SpriteRenderer[] _MarkRenderers;

    [HideInInspector]
    public Hit _Hit;

    private GameObject _HitObj;

    private GameObject _SkillObj;

    float _HideTime;
    float _HitStartDelay;
    float _HitDuration;

    bool _ShakeCam;

    float _ATKSpeed;

    protected void OnEnable()
    {
        StartCoroutine("StartSkill");
    }

    private void SetMarkRenderers()
    {
        Transform _Mark = transform.FindChild("Mark");
        _MarkRenderers = _Mark.GetComponentsInChildren<SpriteRenderer>();
    }

    private void SetSkillObj()
    {
        _SkillObj = transform.FindChild("SkillObj").gameObject;
        _SkillObj.SetActive(false);
    }

    private void SetHit()
    {
        // Passing true includes inactive children, so the Hit is found even though it is hidden
        // right after; the first one found is used.
        _Hit = GetComponentsInChildren<Hit>(true)[0];
        _HitObj = _Hit.gameObject;
        _HitObj.SetActive(false);
    }

    /// <summary>
    /// Must be called before OnEnable starts StartSkill. Otherwise _HideTime is 0 and _SkillObj is
    /// null when StartSkill switches it on.
    /// </summary>
    public void SetSkillTime(float HideMarkTime, float HitStartDelay, float HitDuration, bool ShakeCam, float ATKSpeed)
    {
        if (_SkillObj != null)
            _SkillObj.SetActive(false);

        if (_HitObj != null)
            _HitObj.SetActive(false);

        SetMarkRenderers();
        SetHit();
        SetSkillObj();

        _HideTime = HideMarkTime;
        _HitStartDelay = HitStartDelay;
        _HitDuration = HitDuration;

        _ShakeCam = ShakeCam;

        _ATKSpeed = ATKSpeed;
    }

    private IEnumerator StartSkill()
    {
        StartCoroutine("UnHideMarkSprite");

        // The mark fade-in runs alongside this wait. Fade-out, hit and skill visual all start
        // together once _HideTime has passed.
        yield return new WaitForSeconds(_HideTime);

        StartCoroutine("HideMarkSprite");

        StartCoroutine("HitOn");

        _SkillObj.SetActive(true);

        // 뽕짝 흔들기
        if (_ShakeCam)
            ShakeCamera._myShakeCam.StartShake(4, _transform.position);
    }

    // 마크 색 서서히          ====================
    private IEnumerator UnHideMarkSprite()
    {
        float _AlphaValue = 0;

        // Alpha goes 0, 0.08, up to about 0.96 in 13 steps of 0.02 seconds, roughly 0.26 seconds
        // in all, so the last value set stays just below 1.
        while (_AlphaValue <= 1.0f)
        {
            for (int i = 0; i < _MarkRenderers.Length; i++)
            {
                Color _Color = _MarkRenderers[i].color;
                _Color.a = _AlphaValue;
                _MarkRenderers[i].color = _Color;
            }

            _AlphaValue += 0.08f;
            yield return new WaitForSeconds(0.02f);
        }
    }

    private IEnumerator HideMarkSprite()
    {
        float _AlphaValue = 1;

        // Alpha drops by 0.08 every 0.01 seconds. The loop stops while alpha is still slightly
        // above zero, so the loop after it forces alpha to 0.
        while (_AlphaValue >= 0.0f)
        {
            for (int i = 0; i < _MarkRenderers.Length; i++)
            {
                Color _Color = _MarkRenderers[i].color;
                _Color.a = _AlphaValue;
                _MarkRenderers[i].color = _Color;
            }

            _AlphaValue -= 0.08f;
            yield return new WaitForSeconds(0.01f);
        }

        for (int i = 0; i < _MarkRenderers.Length; i++)
        {
            Color _Color = _MarkRenderers[i].color;
            _Color.a = 0;
            _MarkRenderers[i].color = _Color;
        }
    }
    //===============================

    private IEnumerator AutoFlickeringHit()
    {
        // Example: an _ATKSpeed of 4 refreshes the hit every 0.25 seconds. HitOn starts this only
        // when the speed is positive.
        float _Time = 1 / _ATKSpeed;

        while (true)
        {
            // If the owning unit is gone, the whole skill object is switched off instead of
            // refreshed.
            if (_Hit._MyUnit == null)
            {
                _gameObject.SetActive(false);
                break;
            }

            _Hit._MyUnit.ChangeUnitID();

            _HitObj.SetActive(true);

            yield return new WaitForSeconds(_Time);

            // On the next pass the hit box is switched on again within the same frame, after a new
            // unit ID.
            _HitObj.SetActive(false);
        }
    }


    private IEnumerator HitOn()
    {
        // 데미지 판정.

        yield return new WaitForSeconds(_HitStartDelay);

        // 때리기 전에 나의 유닛 ID를 바꾼다.
        // 스킬은 따로 유닛 ID를 체크 안한다. 때린 곳에서 하도록..
        _Hit._MyUnit.ChangeUnitID();

        _HitObj.SetActive(true);

        if (_ATKSpeed > 0)
        {
            StartCoroutine("AutoFlickeringHit");
        }

        yield return new WaitForSeconds(_HitDuration);

        if (_ATKSpeed > 0)
        {
            // Stopping the refresh at _HitDuration keeps it from reopening the hit box after the
            // final SetActive(false).
            StopCoroutine("AutoFlickeringHit");
        }

        _HitObj.SetActive(false);
    }
} // End Of Class ================================================================
