// Stand-in for NGUI's widgets (UIRect, UIWidget, UIBasicSprite, UISprite, UILabel) and DownloadTexture: they hold what is set on them.
using System.Collections;
using UnityEngine;
using UnityEngine.StandIn;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect, IBlankOnLookup
{
    Color mColor = new Color(1f, 1f, 1f, 1f);
    int mDepth;
    int mWidth = 100;
    int mHeight = 100;
    Material mMaterial;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public int width
    {
        get { return mWidth; }
        // This stub stores any width, zero or negative included, while NGUI raises a width below
        // the widget's minWidth up to that minimum; UITable adds up these widths to place its
        // children.
        set { mWidth = value; }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value; }
    }

    public virtual Material material
    {
        get { return mMaterial; }
        set { mMaterial = value; }
    }

    // No art here, so the size stays as it is.
    public virtual void MakePixelPerfect() { }
}

public abstract class UIBasicSprite : UIWidget
{
    float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = value < 0f ? 0f : (value > 1f ? 1f : value); }
    }
}

public class UISprite : UIBasicSprite, IDumpText
{
    string mSpriteName;

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    public string DumpText { get { return mSpriteName ?? ""; } }
}

public class UILabel : UIWidget, IDumpText
{
    string mText = "";

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    public string DumpText { get { return mText; } }
}

// Downloads url once it starts; there is nothing to draw it on.
public class DownloadTexture : MonoBehaviour, IBlankOnLookup
{
    public string url;

    IEnumerator Start()
    {
        if (string.IsNullOrEmpty(url)) yield break;
        WWW www = new WWW(url);
        yield return www;
    }
}
