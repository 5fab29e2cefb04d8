/*
 * Record of one kill: both agents, weapon, hit body part and time.
 */
using UnityEngine;

public class PVPKillInfo{
    public Agent attack;
    public Agent dead;
    public int curWeaponID;
    public float time;
    public BodyPart killPart;
}
