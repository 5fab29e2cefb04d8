/*
 * Per-player PVP tally of kills and deaths, each stored as a PVPKillInfo, plus combo and MVP
 * state.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVPEntity {
    public bool isCombo = false;    //是否处于连杀状态
    public int comboCount = 0;      //连杀次数
    public float comboTime = 0;     //连杀时间
    public bool MVP = false;        //是否是mvp

    public List<PVPKillInfo> killList = new List<PVPKillInfo>();
    public List<PVPKillInfo> deadList = new List<PVPKillInfo>();

    public void AddKill(Agent attack, Agent dead, BodyPart part)
    {
        PVPKillInfo killInfo = new PVPKillInfo();
        killInfo.attack = attack;
        killInfo.dead = dead;
        killInfo.killPart = part;
        // Both AddKill and AddDead take the weapon from the attacker, so a death record holds the
        // killer's weapon.
        killInfo.curWeaponID = attack.WeaponComponent.CurrentWeapon;
        killInfo.time = Time.time;
        killList.Add(killInfo);
    }

    public void AddDead(Agent attack, Agent dead, BodyPart part)
    {
        //死亡信息
        PVPKillInfo killInfo = new PVPKillInfo();
        killInfo.attack = attack;
        killInfo.dead = dead;
        killInfo.killPart = part;
        killInfo.curWeaponID = attack.WeaponComponent.CurrentWeapon;
        killInfo.time = Time.time;
        deadList.Add(killInfo);
    }

    /// <summary>
    /// comboTime is an absolute deadline rather than a duration. A combo added at Time.time 10 with
    /// continueTime 3 runs until 13, and each further kill pushes the deadline out again.
    /// </summary>
    public void AddOneCombo(float continueTime)
    {
        isCombo = true;
        comboCount++;
        comboTime = Time.time + continueTime;
    }

    public void ResetCombo()
    {
        isCombo = false;
        comboCount = 0;
        comboTime = 0f;
    }
}
