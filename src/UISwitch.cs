using System;
using UnityEngine;

/// <summary>
/// On/off switch of the setting screens. Its "on" and "off" children show the state, and a click
/// flips it and reports the new state to the callback given to SetState.
/// </summary>
public class UISwitch : MonoBehaviour
{
    protected bool isOn;
    private Action<bool> onSwitch;

    /// <summary>
    /// Shows state without reporting it. Only later clicks call onSwitch.
    /// </summary>
    public void SetState(bool state, Action<bool> onSwitch)
    {
        this.onSwitch = onSwitch;
        UIEventListener.Get(gameObject).onClick = OnClick;
        Show(state);
    }

    protected void Show(bool state)
    {
        isOn = state;
        transform.Find("on").gameObject.SetActive(state);
        transform.Find("off").gameObject.SetActive(!state);
    }

    private void OnClick(GameObject go)
    {
        Show(!isOn);
        if (onSwitch != null)
        {
            onSwitch(isOn);
        }
    }
}
