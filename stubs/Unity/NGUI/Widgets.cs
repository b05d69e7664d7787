// Stand-in for the NGUI plugin's widgets: they hold their state (text, sprite name, size, colour); nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public partial class UIRect : MonoBehaviour
{
    public float alpha = 1f;
}

public partial class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
    public int depth;
    public Pivot pivot = Pivot.Center;

    public virtual void MakePixelPerfect() { }

    public void ResizeCollider() { }

    public void MarkAsChanged() { }

    public Vector2 localSize { get { return new Vector2(width, height); } }
}

public partial class UIFont : Object
{
    public int defaultSize = 20;
}

public partial class UIAtlas : Object
{
}

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }
}

public partial class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline, Outline8 }
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

    public string text = "";
    public int fontSize = 20;
    public UIFont bitmapFont;
    public Font trueTypeFont;
    public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
    public Overflow overflowMethod = Overflow.ShrinkContent;
    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;
    public Vector2 effectDistance = Vector2.one;
    public int spacingX;
    public int spacingY;
    public bool supportEncoding = true;
    public int maxLineCount;

    /// <summary>Sizes the label from its text (one line, about half the font size a character, as a bitmap font would).</summary>
    public void UpdateNGUIText()
    {
        if (overflowMethod != Overflow.ResizeFreely && bitmapFont == null) return;
        width = Mathf.Max(2, text.Length * (fontSize / 2 + spacingX));
    }

    public void ProcessText() { UpdateNGUIText(); }
}

public partial class UISprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

    public UIAtlas atlas;
    public string spriteName = "";
    public Type type = Type.Simple;
    public float fillAmount = 1f;
}

public partial class UITexture : UIWidget
{
    public Texture mainTexture;
    public Material material;
    public Shader shader;
    public Vector4 border;
    public Rect uvRect = new Rect(0, 0, 1, 1);
}

public partial class UIPanel : UIRect
{
    public int depth;
    public Vector4 baseClipRegion;
    public Vector2 clipOffset;
    public int startingRenderQueue = 3000;
    public string sortingLayerName = "Default";
    public int sortingOrder;

    public Vector4 clipRange
    {
        get { return baseClipRegion; }
        set { baseClipRegion = value; }
    }

    public void Refresh() { }
}

public partial class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;
    public bool repositionNow;
    public bool hideInactive = true;

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        foreach (Transform t in transform)
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        return list;
    }

    /// <summary>Lays the children out in cells, maxPerLine to a line (0: one line).</summary>
    public void Reposition()
    {
        int i = 0;
        foreach (Transform t in GetChildList())
        {
            int line = maxPerLine > 0 ? i / maxPerLine : 0, cell = maxPerLine > 0 ? i % maxPerLine : i;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * cell, -cellHeight * line, t.localPosition.z)
                : new Vector3(cellWidth * line, -cellHeight * cell, t.localPosition.z);
            i++;
        }
    }
}

public partial class UIProgressBar : UIWidget
{
    public float value;
    public UIWidget foregroundWidget;

    internal override void OnPlaceholder()
    {
        if (foregroundWidget == null) foregroundWidget = (UIWidget)Placeholder.Make(typeof(UISprite), gameObject, "Foreground");
    }
}

public partial class UISlider : UIProgressBar
{
    public float sliderValue
    {
        get { return value; }
        set { this.value = value; }
    }
}

public partial class UIScrollBar : UISlider
{
    public float barSize = 1f;

    /// <summary>A field this game added to its copy of NGUI.</summary>
    public bool Velvovan_IsChange;
}

public partial class UIScrollView : MonoBehaviour
{
    public UIPanel panel { get { return GetComponent<UIPanel>(); } }

    public void ResetPosition() { }

    public void UpdatePosition() { }

    public void SetDragAmount(float x, float y, bool updateScrollbars) { }
}

public partial class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

public partial class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>() ?? go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        transform.localPosition = target;
        enabled = false;
    }
}

public partial class UICamera : MonoBehaviour
{
    public static Camera mainCamera = new Camera();
    public static GameObject hoveredObject;
    public static GameObject selectedObject;
}

/// <summary>NGUI's click and press delegates on an object; a click (the OnClick message) invokes onClick.</summary>
public partial class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public object parameter;
    public VoidDelegate onClick;
    public VoidDelegate onDoubleClick;
    public BoolDelegate onPress;
    public BoolDelegate onHover;

    void OnClick() { if (onClick != null) onClick(gameObject); }

    void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }

    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

public static class NGUITools
{
    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        if (obj is GameObject go) go.transform.parent = null;
        Object.Destroy(obj);
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        go.transform.SetParent(parent.transform, false);
        go.layer = parent.layer;
        return go;
    }

    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject("GameObject");
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}
