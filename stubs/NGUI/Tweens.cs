// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenAlpha) and TypewriterEffect: they run over game time while enabled.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

public abstract class UITweener : MonoBehaviour, IBlankOnLookup
{
    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public static UITweener current;

    public Style style = Style.Once;
    public float delay = 0f;
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mFactor;
    float mDirection = 1f;
    float mDelayLeft;
    bool mStarted;

    internal static float DeltaTime(bool ignoreTimeScale)
    {
        return ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
    }

    void Update()
    {
        float delta = DeltaTime(ignoreTimeScale);
        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= delta;
            if (mDelayLeft > 0f) return;
            delta = -mDelayLeft;
        }
        mFactor += (duration > 0f ? delta / duration : 1f) * mDirection;
        if (style == Style.Loop)
        {
            if (mFactor > 1f || mFactor < 0f) mFactor -= (float)System.Math.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 2f - mFactor;
                mDirection = -mDirection;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mDirection = -mDirection;
            }
        }
        if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = mFactor > 1f ? 1f : 0f;
            Sample(mFactor, true);
            enabled = false;
            UITweener old = current;
            current = this;
            try { EventDelegate.Execute(onFinished); }
            finally { current = old; }
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    void OnDisable()
    {
        mStarted = false;
    }

    /// <summary>
    /// The factor reaches OnUpdate only clamped, so the tween moves linearly. NGUI's UITweener
    /// first shapes the factor through its method and animation curve.
    /// </summary>
    public void Sample(float factor, bool isFinished)
    {
        OnUpdate(factor < 0f ? 0f : (factor > 1f ? 1f : factor), isFinished);
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
        Sample(mFactor, false);
    }

    // Back to the start of the current direction (from, or to when playing in reverse).
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    // A tween whose from equals to (as a blank stand-in's) leaves its object alone.
    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (from == to) return;
        transform.localPosition = new Vector3(
            from.x + (to.x - from.x) * factor,
            from.y + (to.y - from.y) * factor,
            from.z + (to.z - from.z) * factor);
    }
}

// Fades the widget on this object, if there is one; from equal to to leaves it alone.
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIRect rect = GetComponent<UIRect>();
        if (from != to && rect != null) rect.alpha = from + (to - from) * factor;
    }
}

// Shows the label's text 20 characters a second (unscaled game time), then fires onFinished.
public class TypewriterEffect : MonoBehaviour, IBlankOnLookup
{
    public static TypewriterEffect current;

    public List<EventDelegate> onFinished = new List<EventDelegate>();

    UILabel mLabel;
    string mFullText = "";
    string mWritten;
    float mShown;
    bool mActive;
    bool mReset = true;

    void OnEnable()
    {
        mReset = true;
        mActive = true;
    }

    public void ResetToBeginning()
    {
        Finish();
        mReset = true;
        mActive = true;
    }

    // Shows the whole text now; a text the game set meanwhile is left as it is.
    public void Finish()
    {
        if (!mActive) return;
        mActive = false;
        if (mReset)
        {
            mReset = false;
            return;
        }
        if (mLabel != null && mLabel.text == mWritten) mLabel.text = mFullText;
        TypewriterEffect old = current;
        current = this;
        try { EventDelegate.Execute(onFinished); }
        finally { current = old; }
    }

    void Update()
    {
        if (!mActive) return;
        if (mReset)
        {
            mReset = false;
            mLabel = GetComponent<UILabel>();
            mFullText = mLabel != null ? mLabel.text : "";
            mShown = 0f;
        }
        mShown += UITweener.DeltaTime(true) * 20f;
        int count = (int)mShown;
        if (count >= mFullText.Length)
        {
            Finish();
            return;
        }
        mWritten = mFullText.Substring(0, count);
        if (mLabel != null) mLabel.text = mWritten;
    }
}
