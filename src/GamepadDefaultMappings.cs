/*
 * Supplies default input bindings by device name. Each GpadConfig pairs an identifier substring
 * with 17 JoyInput slots, and a lookup returns the first config whose identifier appears in the
 * given name. When nothing matches, the lookup falls back to an array with no key or axis in any
 * slot. Only a keyboard config is registered. Its array is picked from two layouts by an
 * InputDriverKeyboard flag when the instance is created.
 */
using System;
using UnityEngine;

public class GamepadDefaultMappings
{
    /// <summary>
    /// Pairs the substring that a device name must contain with the bindings returned for it.
    /// </summary>
    struct GpadConfig
    {
        public string idName;
        public JoyInput[] defaults;

        public GpadConfig(string id, JoyInput[] inputs)
        {
            idName = id;
            defaults = inputs;
        }
    }

    /// <summary>
    /// Built per instance after the static arrays are initialized, so the flag is read at
    /// construction. Entry order matters, because the first entry whose idName matches wins.
    /// </summary>
    GpadConfig[] supportedGpads = new GpadConfig[] {
		new GpadConfig("Keyboard", InputDriverKeyboard.IsOSXRussianWrongKeyCodesKeyboard ? KeyboardDefaultOSXRussian : KeyboardDefaultGenaral),
	};

    /// <summary>
    /// Fallback when no config matches. Every slot binds no key and no axis, and it has the same 17
    /// slots as the keyboard arrays.
    /// </summary>
    static JoyInput[] EmptyDefaults = new JoyInput[] {
		new JoyInput(KeyCode.None, JoystickAxis.NONE),
		new JoyInput(KeyCode.None, JoystickAxis.NONE),
        new JoyInput(KeyCode.None, JoystickAxis.NONE),
        new JoyInput(KeyCode.None, JoystickAxis.NONE),
        new JoyInput(KeyCode.None, JoystickAxis.NONE),
		new JoyInput(KeyCode.None, JoystickAxis.NONE),
		new JoyInput(KeyCode.None, JoystickAxis.NONE),
		new JoyInput(KeyCode.None, JoystickAxis.NONE),
		new JoyInput(KeyCode.None, JoystickAxis.NONE),
		new JoyInput(KeyCode.None, JoystickAxis.NONE),
		new JoyInput(KeyCode.None, JoystickAxis.NONE),
		new JoyInput(KeyCode.None, JoystickAxis.NONE),
		new JoyInput(KeyCode.None, JoystickAxis.NONE),
		new JoyInput(KeyCode.None, JoystickAxis.NONE),
		new JoyInput(KeyCode.None, JoystickAxis.NONE),
		new JoyInput(KeyCode.None, JoystickAxis.NONE),
		new JoyInput(KeyCode.None, JoystickAxis.NONE)
	};

    /// <summary>
    /// Slot positions line up across all three arrays, so index n means the same action in each.
    /// Slots 5 to 7 are unbound.
    /// </summary>
    static JoyInput[] KeyboardDefaultGenaral = new JoyInput[]
        {
            new JoyInput(KeyCode.Mouse0, JoystickAxis.NONE),
            new JoyInput(KeyCode.R, JoystickAxis.NONE),
            new JoyInput(KeyCode.LeftShift, JoystickAxis.NONE),
            new JoyInput(KeyCode.Space, JoystickAxis.NONE),
            new JoyInput(KeyCode.Q, JoystickAxis.NONE),
            new JoyInput(KeyCode.None, JoystickAxis.NONE),
            new JoyInput(KeyCode.None, JoystickAxis.NONE),
            new JoyInput(KeyCode.None, JoystickAxis.NONE),
            new JoyInput(KeyCode.Alpha1, JoystickAxis.NONE),
            new JoyInput(KeyCode.Alpha2, JoystickAxis.NONE),
            new JoyInput(KeyCode.Alpha3, JoystickAxis.NONE),
            new JoyInput(KeyCode.D, JoystickAxis.NONE),
            new JoyInput(KeyCode.W, JoystickAxis.NONE),
            new JoyInput(KeyCode.A, JoystickAxis.NONE),
            new JoyInput(KeyCode.S, JoystickAxis.NONE),
            new JoyInput(KeyCode.Mouse6, JoystickAxis.NONE),
            new JoyInput(KeyCode.Mouse5, JoystickAxis.NONE),
        };

    /// <summary>
    /// Same layout as the general array, with World key codes in the letter slots. The mouse,
    /// shift, space and digit slots are identical.
    /// </summary>
    static JoyInput[] KeyboardDefaultOSXRussian = new JoyInput[]
    {
        new JoyInput(KeyCode.Mouse0, JoystickAxis.NONE),
        new JoyInput(KeyCode.World14, JoystickAxis.NONE),
        new JoyInput(KeyCode.LeftShift, JoystickAxis.NONE),
        new JoyInput(KeyCode.Space, JoystickAxis.NONE),
        new JoyInput(KeyCode.World11, JoystickAxis.NONE),
        new JoyInput(KeyCode.None, JoystickAxis.NONE),
        new JoyInput(KeyCode.None, JoystickAxis.NONE),
        new JoyInput(KeyCode.None, JoystickAxis.NONE),
        new JoyInput(KeyCode.Alpha1, JoystickAxis.NONE),
        new JoyInput(KeyCode.Alpha2, JoystickAxis.NONE),
        new JoyInput(KeyCode.Alpha3, JoystickAxis.NONE),
        new JoyInput(KeyCode.World2, JoystickAxis.NONE),
        new JoyInput(KeyCode.World12, JoystickAxis.NONE),
        new JoyInput(KeyCode.World0, JoystickAxis.NONE),
        new JoyInput(KeyCode.World1, JoystickAxis.NONE),
        new JoyInput(KeyCode.Mouse6, JoystickAxis.NONE),
        new JoyInput(KeyCode.Mouse5, JoystickAxis.NONE),
    };

    /// <summary>
    /// Matching is an ordinal, case-sensitive substring test, so "USB Keyboard" matches "Keyboard".
    /// A null name returns false instead of throwing.
    /// </summary>
    public bool HasConfig(string gpadName)
    {
        if (gpadName == null)
            return false;
        for (int i = 0; i < supportedGpads.Length; i++)
        {
            if (gpadName.Contains(supportedGpads[i].idName))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Uses the same matching as HasConfig. The static array itself is returned, not a copy, so
    /// edits to its JoyInput elements are seen by every later caller.
    /// </summary>
    public JoyInput[] GetConfig(string gpadName)
    {
        if (gpadName == null)
            return EmptyDefaults;
        for (int i = 0; i < supportedGpads.Length; i++)
        {
            if (gpadName.Contains(supportedGpads[i].idName))
                return supportedGpads[i].defaults;
        }
        return EmptyDefaults;
    }

    /// <summary>
    /// Returns the same shared fallback array that GetConfig uses.
    /// </summary>
    public JoyInput[] GetEmptyConfig()
    {
        return EmptyDefaults;
    }
}
