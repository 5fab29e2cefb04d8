/*
 * A serializable binding that pairs one Unity key code with one joystick axis.
 */
using UnityEngine;
using System;

    [Serializable]
    public class JoyInput
    {
        public KeyCode key;
        public JoystickAxis joyAxis;

        public JoyInput(KeyCode key, JoystickAxis joyAxis)
        {
            this.key = key;
            this.joyAxis = joyAxis;
        }
    }
