/*
 * Holds the string keys under which persisted game settings such as auto-fire and sensitivity are
 * looked up.
 */
using UnityEngine;

public class GameSet
{
    public const string EnableFPV = "EnableFPV";
    public const string EnableMusic = "EnableMusic";
    public const string EnableSound = "EnableSound";
    public const string EnableAutoFire = "EnableAutoFire";
    public const string EnableAimAssit = "EnableAimAssit";
    public const string SetSensitivity = "SetSensitivity";
    public const string FirstEnterGame = "FirstEnterGame";
}
