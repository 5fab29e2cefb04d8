/*
 * An empty serializable class with no fields or behavior.
 */
using System;

	#region under test
    

    [Serializable]
    public class GamepadAxis
    {
    }
    #endregion
