/*
 * Serializable, editable attribute sets for an enemy and a player, each with a method that copies
 * its own fields onto an EnemyAttr or PlayerAttr passed by ref, so hand-set values can overwrite
 * those of an existing attribute object.
 */
using UnityEngine;

[System.Serializable]
public class DebugEnemyAttr
{
    /// <summary>
    /// The initializers give the values a new instance starts with; fields without one, such as
    /// aiId, itemId and attack, start at 0 and pic at null.
    /// </summary>
    public int id = 20017;
    public int modelId = 20001;
    public int type = 1;
    public string name = "Test";
    public int level = 1;
    public int hp = 100;
    public int defense = 1;
    public float runSpeed = 6;
    public float walkSpeed = 6;
    public string weaponIds = "1201001,1301001";
    public int aiId;
    public int itemId;
    public int itemPower;
    public int itemIntervalTime;
    public int dropId = 0;
    public int points;
    public int dropBlessId = 0;
    public int attack;
    public int hitProbability = 1;
    public string pic;
    /// <summary>
    /// Copies every field onto enemyAttr except hp, so the target keeps its own hp while all other
    /// values, zeros and nulls included, are overwritten.
    /// </summary>
    public void TransEnemyAttr(ref EnemyAttr enemyAttr)
    {
        enemyAttr.id = this.id;
        enemyAttr.modelId = this.modelId;
        enemyAttr.type = this.type;
        enemyAttr.name = this.name;
        enemyAttr.level = this.level;
        enemyAttr.defense = this.defense;
        enemyAttr.runSpeed = this.runSpeed;
        enemyAttr.walkSpeed = this.walkSpeed;
        enemyAttr.weaponIds = this.weaponIds;
        enemyAttr.aiId = this.aiId;
        enemyAttr.itemId = this.itemId;
        enemyAttr.itemPower = this.itemPower;
        enemyAttr.itemIntervalTime = this.itemIntervalTime;
        enemyAttr.dropId = this.dropId;
        enemyAttr.points = this.points;
        enemyAttr.dropBlessId = this.dropBlessId;
        enemyAttr.attack = this.attack;
        enemyAttr.hitProbability = this.hitProbability;
        enemyAttr.pic = this.pic;
    }
}

[System.Serializable]
public class DebugPlayerAttr
{
    public int id;
    public int heroModel;
    public string heroName;
    public string heroDescribe;
    public string pic;
    public string heroExtra;
    public int heroCombat;
    public int heroHp;
    public float runSpeed;
    public float walkSpeed;
    public int heroDef;
    public int heroSex;
    public int weaponid;
    public int weaponlv;

    /// <summary>
    /// Copies the hero fields onto playerAttr; pic, weaponid and weaponlv are not copied, so the
    /// target keeps its own values for those three.
    /// </summary>
    public void TransPlayerAttr(ref PlayerAttr playerAttr)
    {
        playerAttr.id = this.id;
        playerAttr.heroModel = this.heroModel;
        playerAttr.heroName = this.heroName;
        playerAttr.heroDescribe = this.heroDescribe;
        playerAttr.heroExtra = this.heroExtra;
        playerAttr.heroCombat = this.heroCombat;
        playerAttr.heroHp = this.heroHp;
        playerAttr.runSpeed = this.runSpeed;
        playerAttr.walkSpeed = this.walkSpeed;
        playerAttr.heroDef = this.heroDef;
        playerAttr.heroSex = this.heroSex;
    }
}
