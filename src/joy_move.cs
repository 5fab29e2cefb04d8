/*
 * Moves and turns this object from the move joystick while it is held, listening to the static
 * holding event only while enabled.
 */
using UnityEngine;

public class joy_move : MonoBehaviour
{
    public float speed = 5f;

    private void OnEnable()
    {
        joystick.On_JoystickHolding += new joystick.JoystickEventHandler(Joystick_On_JoystickHolding);
    }

    private void OnDisable()
    {
        joystick.On_JoystickHolding -= new joystick.JoystickEventHandler(Joystick_On_JoystickHolding);
    }

    private void Joystick_On_JoystickHolding(joystick joy_stick)
    {
        if (joy_stick.JoystickName == "move_joystick")
        {
            transform.rotation = Quaternion.LookRotation(new Vector3(joy_stick.JoystickAxis.x, 0, joy_stick.JoystickAxis.y));
            // Speed is in units per second at full deflection, so a stick tilted halfway moves at
            // half speed.
            transform.Translate(new Vector3(joy_stick.JoystickAxis.x, 0, joy_stick.JoystickAxis.y) * speed * Time.deltaTime, Space.World);
        }
    }
}
