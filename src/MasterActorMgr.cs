/*
 * Holds the generated opponents for the master battle mode and the table lookups they need.
 * MasterActorMgr is a lazily created singleton that loads the master and rule tables in its
 * constructor. ActorProperly builds a list with the player first and one randomised MasterActor
 * per master row, then returns that same list on later calls. Random picks parse
 * semicolon-separated table strings: an inclusive AI ID range, weighted model choices and
 * per-kill-count gun lists. GetRandomGunID also serves these gun lists to MasterAchieveComp during
 * battle.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 师父来了模式下的对象属性
/// </summary>
public class MasterActor
{
    public float hpFactor;//生命系数
    public float defFactor;//防御系数
    public float levelFactor;//等级系数
    public int modelID; //模型ID 1角色 2人妖
    public int aiID;//人工智能ID
    public string name;//昵称
    public int gunID;//武器ID 1武器ID 2等级 3配件1 4配件2
    public MasterActor(float hpFactor, float defFactor, float levelFactor, int modelID, int aiID, string name, int gunID)
    {
        this.hpFactor = hpFactor;
        this.defFactor = defFactor;
        this.levelFactor = levelFactor;
        this.modelID = modelID;
        this.aiID = aiID;
        this.name = name;
        this.gunID = gunID;
    }

    /// <summary>
    /// The default actor stands for the player: AI ID 0, named randomly for a new user and
    /// otherwise by the account nickname.
    /// </summary>
    public MasterActor()
    {
        aiID = 0;
        name = UserMgr.Instance.IsNewUser() == true ? RandomCNName.GetRandomName() : UserMgr.Instance.GetNickName().ToString();
    }
}

public class MasterActorMgr
{
    private static MasterActorMgr instance;

    /// <summary>
    /// Created once with the manager, so the player's name is fixed for the manager's lifetime.
    /// </summary>
    private MasterActor player = new MasterActor();
    /// <summary>
    /// 师父信息数据库
    /// </summary>
    private List<Master> masters = new List<Master>();
    /// <summary>
    /// 师父攻略数据库
    /// </summary>
    private List<MasterRule> masterRules = new List<MasterRule>();
    /// <summary>
    /// 获取的数据属性集合
    /// </summary>
    private List<MasterActor> masterActors = new List<MasterActor>();
    public MasterActorMgr()
    {
        masters = DataCenter.Instance.MasterDB.GetAllList();
        masterRules = DataCenter.Instance.MasterRuleDB.GetAllList();
    }
    public static MasterActorMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MasterActorMgr();
            }
            return instance;
        }
    }

    /// <summary>
    /// 计算属性
    /// </summary>
    public List<MasterActor> ActorProperly()
    {
        // Results are cached: after the first call, the same list with the same random values is
        // returned.
        if (masterActors != null && masterActors.Count > 0)
        {
            return masterActors;
        }
        masterActors.Add(player);
        for (int i = 0; i < masters.Count; i++)
        {
            // Health, defence and level factors are drawn between each row's bounds, and every
            // actor starts with a gun from the rule for zero kills.
            MasterActor actor = new MasterActor(UnityEngine.Random.Range(masters[i].hpDown, masters[i].hpUp)
                                            , UnityEngine.Random.Range(masters[i].defenseDowm, masters[i].defenseUp)
                                            , UnityEngine.Random.Range(masters[i].lvDown, masters[i].lvUp)
                                            , GetModelIdByWeight(masters[i].role), GetAIIdByRandom(masters[i].aiId), RandomCNName.GetRandomName(), GetRandomGunID(0));
            masterActors.Add(actor);
        }
        return masterActors;
    }
    /// <summary>
    /// 随机一个aiid
    /// </summary>
    private int GetAIIdByRandom(string aiId)
    {
        // The field is low;high, and adding 1 makes the high bound inclusive for Unity's integer
        // Range, so 3;7 yields 3 to 7.
        int aiIdDown = int.Parse(aiId.Split(';')[0]);
        int aiIdUp = int.Parse(aiId.Split(';')[1]);
        return UnityEngine.Random.Range(aiIdDown, aiIdUp + 1);

    }
    /// <summary>
    /// 随机大妖怪模型
    /// </summary>
    private int GetModelIdByWeight(string role)
    {

        string[] array = role.Split(';');
        Dictionary<int, int> mapModel = new Dictionary<int, int>();
        int weightMax = 0;
        for (int i = 0; i < array.Length; i++)
        {
            // Entries are model:weight pairs separated by semicolons; a repeated model ID throws
            // on Add.
            mapModel.Add(int.Parse(array[i].Split(':')[0]), int.Parse(array[i].Split(':')[1]));
            weightMax += int.Parse(array[i].Split(':')[1]);
        }

        // The roll runs from 1 to the weight total, and the first entry whose running sum reaches
        // it wins. If weights 30 and 70 are visited in that order, a roll of 45 passes 30 and
        // stops at 100.
        int weight = UnityEngine.Random.Range(1, weightMax + 1);

        int weightSum = 0;
        foreach (var item in mapModel)
        {
            weightSum += item.Value;
            if (weight <= weightSum)
            {
                return item.Key;
            }
        }

        // Reached only when no entry is chosen, such as when all weights are 0.
        return 0;
    }

    public int GetRandomGunID(int killNum)
    {
        int gunID = 0;
        for (int i = 0; i < masterRules.Count; i++)
        {
            // The first rule with the exact kill count wins; its weaponId list is split on
            // semicolons and one entry is picked uniformly. With no matching rule, the result
            // stays 0.
            if (killNum == masterRules[i].killNum)
            {
                string[] array = masterRules[i].weaponId.Split(';');

                gunID = int.Parse(array[UnityEngine.Random.Range(0, array.Length)]);
                break;
            }
        }

        return gunID;
    }


}
