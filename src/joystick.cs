/*
 * Handles an on-screen NGUI joystick. Press, drag and release compute a stick axis from the touch
 * and move the thumb sprite, and static events report move start, per-frame holding and move end.
 * Because the events are static, every listener hears every joystick and must filter by
 * JoystickName. Forbidding is counted with keys, so the stick stays disabled until each caller
 * that forbade it has handed its key back.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

using Random = UnityEngine.Random;

[ExecuteInEditMode]
public class joystick : MonoBehaviour
{
    public delegate void JoystickEventHandler(
        joystick joy_stick);

    public static event JoystickEventHandler On_JoystickMoveStart;

    public static event JoystickEventHandler On_JoystickHolding;

    public static event JoystickEventHandler On_JoystickMoveEnd;

    [SerializeField]
    private string joystickName = "move_joystick";

    [HideInInspector]
    private bool isLimitInCircle = true;

    [SerializeField]
    private int radius = 76;

    private bool isForBid;

    private bool isHolding;

    private TweenAlpha ta;

    private Transform joy;

    [SerializeField]
    private UISprite bg;

    [SerializeField]
    private UISprite thumb;

    /// <summary>
    /// 摇杆X/Y轴分量
    /// </summary>
    private Vector2 joystickAxis = Vector2.zero;

    /// <summary>
    /// Holds the axis from before the most recent calculation.
    /// </summary>
    private Vector2 lastJoystickAxis = Vector2.zero;
    /// <summary>
    /// 当前/上次触摸点
    /// </summary>
    private Vector2 lastVec = Vector2.one;

    public string JoystickName
    {
        get { return joystickName; }
    }

    public bool IsLimitInCircle
    {
        get { return isLimitInCircle; }
    }

    public int Radius
    {
        get { return radius; }
    }

    public Vector2 JoystickAxis
    {
        get { return joystickAxis; }
    }

    public Vector2 LastJoystickAxis
    {
        get { return lastJoystickAxis; }
    }

    public bool IsForBid
    {
        get { return isForBid; }
    }

    public bool IsHolding
    {
        get { return isHolding; }
        set
        {
            isHolding = value;
        }
    }

    public void Show(bool bShow)
    {
        this.gameObject.SetActive(bShow);
    }

    /// <summary>
    /// 用AddComponent的方式创建一个摇杆逻辑组件，需要检测摇杆接口则看下这个函数是否被执行
    /// </summary>
    void Awake()
    {
        // ExecuteInEditMode makes this run in the editor as well; it renames the GameObject to the
        // joystick name.
        name = JoystickName;
        ta = GetComponent<TweenAlpha>();

        joy = transform.Find("unit/bg").transform;
        Init();
    }

    void Update()
    {
        // While forbidden, holding events stop even if the stick is still held.
        if (isForBid)
            return;

        if (isHolding)
        {
            if (On_JoystickHolding != null)
            {
                On_JoystickHolding(this);
            }
        }
    }

    public void Init()
    {
        bg.transform.localPosition = Vector3.zero;
        thumb.transform.localPosition = Vector3.zero;
    }

    private void OnPress(bool isPressed)
    {
        // When forbidden, presses are ignored, and a release is ignored unless the stick was held.
        // A release during a hold still runs, so MoveEnd fires and the thumb is reset.
        if (isForBid && (isPressed || !isHolding))
        {
            Debugger.Log("joystick is forbid!");
            return;
        }

        if (isPressed)
        {
            ta.PlayForward();
            CalculateJoystickAxis();
            if (On_JoystickMoveStart != null)
            {
                On_JoystickMoveStart(this);

            }
            isHolding = true;

        }
        else
        {
            CalculateJoystickAxis();
            if (On_JoystickMoveEnd != null)
            {
                On_JoystickMoveEnd(this);
            }

            thumb.transform.localPosition = Vector3.zero;
            ta.PlayReverse();
            isHolding = false;
        }


    }

    private void OnDrag(Vector2 delta)
    {
        if (isForBid)
        {
            return;
        }
        if (!IsHolding)
        {
            return;
        }
        CalculateJoystickAxis();
        // A drag raises MoveStart again; there is no separate drag event.
        if (On_JoystickMoveStart != null)
        {
            On_JoystickMoveStart(this);
        }
    }

    private void CalculateJoystickAxis()
    {
        // The touch goes to world space and is offset from the pad. It is then mapped back to the
        // screen and into the UI camera's local space, which gives the thumb position relative to
        // the pad.
        Vector3 screenPos = UICamera.mainCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);

        screenPos -= joy.position;

        screenPos = UICamera.mainCamera.WorldToScreenPoint(screenPos);
        screenPos = ScreenPos_to_NGUIPos(screenPos);

        // Clamps to the circle: with radius 76, a point at (152, 0) becomes (76, 0) and gives axis
        // (1, 0), so each axis component stays within -1..1.
        if (isLimitInCircle && screenPos.magnitude > radius)
            screenPos = screenPos.normalized * radius;
        thumb.transform.localPosition = screenPos;
        lastJoystickAxis = joystickAxis;
        joystickAxis = new Vector2((float)(screenPos.x / radius), (float)(screenPos.y / radius));


    }

    public float Axis2Angle(bool inDegree = true)
    {
        // Atan2(x, y) measures clockwise from straight up: axis (0, 1) gives 0 and (1, 0) gives 90
        // degrees.
        float result = Mathf.Atan2(joystickAxis.x, joystickAxis.y);

        if (inDegree)
            return result * Mathf.Rad2Deg;

        return result;
    }

    public float Axis2Angle(Vector2 axis, bool inDegree = true)
    {
        float result = Mathf.Atan2(axis.x, axis.y);

        if (inDegree)
            return result * Mathf.Rad2Deg;

        return result;
    }

    Vector3 ScreenPos_to_NGUIPos(Vector3 screenPos)
    {
        Vector3 screenWolrd = UICamera.currentCamera.ScreenToWorldPoint(screenPos);

        screenWolrd = UICamera.currentCamera.transform.InverseTransformPoint(screenWolrd);

        return screenWolrd;
    }

    Vector3 ScreenPos_to_NGUIPos(Vector2 screenPos)
    {
        return ScreenPos_to_NGUIPos(new Vector3(screenPos.x, screenPos.y, 0));
    }

    private void SetJoystickSize(int radius)
    {
        // The thumb is 80% of the pad, truncated: radius 76 gives a 152 pad and a 121 thumb.
        bg.width = 2 * radius;
        bg.height = 2 * radius;
        thumb.width = (int)(0.8f * bg.width);
        thumb.height = (int)(0.8f * bg.height);
    }

    private List<string> keys = new List<string>();

    /// <summary>
    /// 禁用摇杆
    /// </summary>
    public string ForbidJosystick()
    {
        // Each forbid returns a fresh key that the caller must pass back to ActivizeJosystick.
        string key = Guid.NewGuid().ToString();
        keys.Add(key);
        isForBid = true;
        return key;
    }

    /// <summary>
    /// 激活摇杆
    /// </summary>
    public void ActivizeJosystick(string key)
    {
        if (keys.Contains(key))
        {
            keys.Remove(key);
        }
        // An unknown key changes nothing, and the stick stays forbidden while any key remains.
        isForBid = true;
        if (keys.Count == 0)
        {
            isForBid = false;
        }
    }

    void OnDisable()
    {
        {
            // Disabling drops the hold and recentres the pad and thumb, so holding events do not
            // resume after re-enabling.
            isHolding = false;
            Init();
        }
    }
}
