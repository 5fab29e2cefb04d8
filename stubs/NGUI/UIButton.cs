// Stand-in for NGUI's controls: UIButtonColor and UIButton (state, enabled, click delegates),
// UIToggle (value, exclusive groups, change delegates), UISlider, UIInput (value, submit) and
// UITextList, with EventDelegate, the callbacks they run. They act on the OnClick message that
// UICamera (here the Player) sends to the clicked object.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback mCallback;

    public EventDelegate(Callback call) { mCallback = call; }

    public void Execute() { if (mCallback != null) mCallback(); }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray()) del.Execute();
    }
}

public class UIButtonColor : UIWidgetContainer
{
    public enum State { Normal, Hover, Pressed, Disabled }

    public State state = State.Normal;
}

public class UIButton : UIButtonColor
{
    public static UIButton current;
    public List<EventDelegate> onClick = new List<EventDelegate>();
    bool mEnabled = true;

    /// <summary>Whether the button takes clicks: off, its collider is off too, as NGUI does.</summary>
    public bool isEnabled
    {
        get
        {
            Collider col = GetComponent<Collider>();
            return enabled && mEnabled && (col == null || col.enabled);
        }
        set
        {
            mEnabled = value;
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value;
            state = value ? State.Normal : State.Disabled;
        }
    }

    void OnClick()
    {
        if (current != null || !isEnabled) return;
        current = this;
        EventDelegate.Execute(onClick);
        current = null;
    }
}

public class UIToggle : UIWidgetContainer
{
    static readonly List<UIToggle> list = new List<UIToggle>();
    public static UIToggle current;

    public int group;
    public bool startsActive;
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    bool mIsActive;
    bool mStarted;

    /// <summary>On or off. In a group, clicking the one that is on leaves it on unless
    /// optionCanBeNone.</summary>
    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set { if (!mStarted) startsActive = value; else if (group == 0 || value || optionCanBeNone) Set(value, true); }
    }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    void Start()
    {
        mStarted = true;
        if (mIsActive != startsActive) Set(startsActive, true);
    }

    void OnClick() { if (enabled) value = !value; }

    /// <summary>Sets the state; turning one on turns the others of its group off. With notify,
    /// runs onChange with UIToggle.current set to this toggle.</summary>
    public void Set(bool state, bool notify = true)
    {
        if (!mStarted) startsActive = state;
        if (mIsActive == state) return;
        if (state && group != 0)
            foreach (UIToggle other in list.ToArray())
                if (other != this && other.group == group && other.value) other.Set(false, notify);
        mIsActive = state;
        if (!notify) return;
        UIToggle prev = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = prev;
    }
}

public class UISlider : UIWidgetContainer
{
    public static UISlider current;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    float mValue = 1f;

    public float value { get { return mValue; } set { Set(value, true); } }

    public void Set(float val, bool notify)
    {
        val = Mathf.Clamp01(val);
        if (mValue == val) return;
        mValue = val;
        if (!notify) return;
        UISlider prev = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = prev;
    }
}

public class UIInput : MonoBehaviour
{
    public static UIInput current;
    public UILabel label;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    string mValue = "";

    /// <summary>The typed text, shown on the input's label.</summary>
    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value ?? "";
            if (label != null) label.text = mValue;
        }
    }

    /// <summary>Ends the input: runs onSubmit with UIInput.current set to this input.</summary>
    public void Submit()
    {
        if (current != null) return;
        current = this;
        EventDelegate.Execute(onSubmit);
        current = null;
    }
}

public class UITextList : MonoBehaviour
{
    public UILabel textLabel;
    public int paragraphHistory = 100;
    readonly List<string> paragraphs = new List<string>();

    /// <summary>Appends a paragraph, keeping the last paragraphHistory, and shows them on the label.</summary>
    public void Add(string text)
    {
        paragraphs.Add(text);
        if (paragraphs.Count > paragraphHistory) paragraphs.RemoveAt(0);
        Show();
    }

    public void Clear()
    {
        paragraphs.Clear();
        Show();
    }

    void Show()
    {
        if (textLabel == null) textLabel = GetComponent<UILabel>();
        if (textLabel != null) textLabel.text = string.Join("\n", paragraphs);
    }
}
