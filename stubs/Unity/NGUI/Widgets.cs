// Stand-in for the NGUI plugin's widgets: they hold their state (text, sprite name, size, colour); nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public partial class UIRect : MonoBehaviour
{
    public float alpha = 1f;
}

public partial class UIWidget : UIRect
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    /// <summary>
    /// Does nothing in this stub, whereas NGUI rounds the widget's position and size to whole
    /// pixels.
    /// </summary>
    public virtual void MakePixelPerfect() { }

    /// <summary>
    /// Does nothing in this stub. NGUI resizes the widget's box collider to the widget's size.
    /// </summary>
    public void ResizeCollider() { }
}

public partial class UIFont : Object
{
}

public partial class UIAtlas : Object
{
}

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center }
}

public partial class UILabel : UIWidget
{
    public enum Effect { None, Outline }
    public enum Overflow { ShrinkContent, ResizeFreely }

    public string text = "";
    public int fontSize = 20;
    public UIFont bitmapFont;
    public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
    public Overflow overflowMethod = Overflow.ShrinkContent;
    public Effect effectStyle = Effect.None;
    public Color effectColor = new Color(0, 0, 0);
    public Vector2 effectDistance = new Vector2(1, 1);
    public int spacingX;

    /// <summary>Sizes the label from its text (one line, about half the font size a character, as a bitmap font would).</summary>
    public void UpdateNGUIText()
    {
        if (overflowMethod != Overflow.ResizeFreely && bitmapFont == null) return;
        width = Mathf.Max(2, text.Length * (fontSize / 2 + spacingX));
    }
}

public partial class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName = "";
    public float fillAmount = 1f;
}

public partial class UITexture : UIWidget
{
    public Texture mainTexture;
    public Material material;
    public Vector4 border;
}

public partial class UIPanel : UIRect
{
    public int depth;
    public Vector4 baseClipRegion;
    public Vector2 clipOffset;
    public int startingRenderQueue = 3000;
    public string sortingLayerName = "Default";

    public Vector4 clipRange
    {
        get { return baseClipRegion; }
        set { baseClipRegion = value; }
    }
}

public partial class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;
    public bool repositionNow;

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
            if (t.gameObject.activeSelf) list.Add(t);
        return list;
    }

    /// <summary>Lays the children out in cells, maxPerLine to a line (0: one line).</summary>
    public void Reposition()
    {
        int i = 0;
        foreach (Transform t in GetChildList())
        {
            int line = maxPerLine > 0 ? i / maxPerLine : 0, cell = maxPerLine > 0 ? i % maxPerLine : i;
            t.localPosition = new Vector3(cellWidth * cell, -cellHeight * line, t.localPosition.z);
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
}

public partial class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

public partial class SpringPanel : MonoBehaviour
{
    public Vector3 target;

    /// <summary>
    /// Jumps straight to the target in one frame and stops, where NGUI's SpringPanel eases the
    /// panel toward the target over several frames.
    /// </summary>
    void Update()
    {
        transform.localPosition = target;
        enabled = false;
    }
}

public partial class UICamera : MonoBehaviour
{
    /// <summary>
    /// A single camera made once and attached to no object. NGUI's mainCamera is instead the camera
    /// of its first event-handling UICamera.
    /// </summary>
    public static Camera mainCamera = new Camera();
}

/// <summary>NGUI's click and press delegates on an object; a click (the OnClick message) invokes onClick.</summary>
public partial class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    void OnClick() { if (onClick != null) onClick(gameObject); }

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
        // Keeps the prefab's own local position, rotation and scale under the new parent, while
        // NGUI's AddChild resets them to zero, identity and one.
        GameObject go = Object.Instantiate(prefab);
        go.transform.SetParent(parent.transform, false);
        go.layer = parent.layer;
        return go;
    }
}
