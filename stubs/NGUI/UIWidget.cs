// Stand-in for NGUI's widgets (UIRect, UIWidget, UILabel, UISprite, UITexture, UIFont): they hold
// what a screen shows (text, colour, sprite name, fill, size, depth, alpha); nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
    public Transform cachedTransform { get { return transform; } }
    public GameObject cachedGameObject { get { return gameObject; } }
}

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;

    public override float alpha { get { return color.a; } set { color.a = value; } }
    public Vector2 localSize { get { return new Vector2(width, height); } }

    public void SetDimensions(int w, int h) { width = w; height = h; }
    /// <summary>Sizes the widget to its art; without art there is nothing to measure.</summary>
    public virtual void MakePixelPerfect() { }
}

/// <summary>Container of widgets that answer clicks (buttons, toggles, sliders).</summary>
public class UIWidgetContainer : MonoBehaviour { }

public class UILabel : UIWidget
{
    public string text = "";
    public int fontSize = 16;
    // A label's font is art: a blank placeholder unless a view sets one.
    public UIFont bitmapFont = new UIFont();
}

public class UISprite : UIWidget
{
    public string spriteName;
    public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;

    public override void MakePixelPerfect()
    {
        if (mainTexture != null) SetDimensions(mainTexture.width, mainTexture.height);
    }
}

public class UIFont
{
    public Font dynamicFont = new Font();
}
