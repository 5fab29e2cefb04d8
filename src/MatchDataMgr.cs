/*
 * Lazily created singleton that builds the participant list for a match and keeps the local
 * per-mode athletics records and server rank data. EnterMatchRoom stores the finish callback and
 * the level, then GenerateData fills matchPlayerList. Robot mode builds nine local robots plus the
 * owner at once. PVP, Melee and GunKing send a match request and build the list later in
 * OnMatchRes. Master only fires the callback. SetMatchType must run before the others, because it
 * selects saveMatchData, which the owner's score, the result recording and the high-score checks
 * read.
 */
using Net;
using System;
using System.Collections.Generic;
using System.Linq;
using rallario;
using UnityEngine;
using ProtoBuf;
using CodeStage.AntiCheat.ObscuredTypes;

public class MatchDataMgr
{
    private static MatchDataMgr instance;
    public uint ServerTime;
    /// <summary>
    /// Practice and None share Robot's value 0, so a switch on Robot also covers them.
    /// </summary>
    public enum MatchType
    {
        Robot = 0,//单机模拟机器人
        PVP = 1,//网络PVP
        Melee = 2,//近身肉搏战
        GunKing = 3,//枪王之王
        Master = 4,//大师挑战
        Practice = Robot,//练习赛即单机机器人赛，也是未选模式时的默认值
        None = Robot,
    }

    /// <summary>
    /// Record for the current mode, chosen by SetMatchType; it stays null until that runs, and
    /// Master leaves the previous record in place.
    /// </summary>
    public StorageAthleticsData saveMatchData { get; private set; }
    #region 服务器数据
    private List<CSQueryMyRankRes.MyRankInfo> netOwnerInfoList;
    private CSQueryRankRes netRankBoard;
    public CSQueryScuffleBoxRes ScuffleBoxRes { get; private set; }
    public CSGetDoubletapRecordRes GunKingRes { get; private set; }
    #endregion

    private List<MatchPlayer> matchPlayerList;
    private MatchType selectMatchType;
    private int selectLevelID;
    /// <summary>
    /// Called once the participant list is ready; OnMatchRes skips it when the server returns an
    /// error code.
    /// </summary>
    private System.Action GenerateFinish;

    private int defaultAIGunID = (int)RoleGoodsType.Projectile_SMG;
    private int defaultGoodModelID = (int)PlayerModel.police_1;
    private int defaultBadModelID = (int)PlayerModel.bandit_1;

    private StorageAthleticsModel athleticsModel;

    private int goodRobotCount = 0;
    private int badRobotCount = 0;

    /// <summary>
    /// ReadyParticipant gives robot i the name at index i, so createRobotCount must not exceed this
    /// array's length.
    /// </summary>
    private string[] robotName = new string[]
    {
        "我投降别杀我","冲啊二狗子","还有个活的",
        "别跑了兄弟","转角遇子弹","一炮射死你",
        "超级无敌小学生","超级无敌初中生","超级无敌高中生",
    };

    //大师挑战随机机器人数量
    private int createRobotCount = 9;

    public static MatchDataMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MatchDataMgr();
            }
            return instance;
        }
    }

    public MatchDataMgr()
    {
        athleticsModel = LocalStorageMgr.Instance.GetLocalData<StorageAthleticsModel>(GoodsFactory.Types.TFire_Athletics);
    }

    #region 设置网络数据

    /// <summary>
    /// For the historical-max-point board, raises the local ScoreMode high score to the server's
    /// value if the server's is higher, then checks the grade tasks.
    /// </summary>
    public void SetNetBoard(CSQueryRankRes res)
    {
        netRankBoard = res;

        if (res.rank_type == (int)EnmRankType.HISTORYMAXPOINT)
        {
            var data = athleticsModel.GetLocalData(StorageAthleticsModel.AthleticsMode.ScoreMode);
            if (data != null && data.HistoryHighestScore < res.my_rank.score)
            {
                data.HistoryHighestScore = res.my_rank.score;
                data.Save();
                CheckPVPGradTask(res.my_rank.score);
            }
        }
    }
    public CSQueryRankRes GetNetBoardData()
    {
        return netRankBoard;
    }

    public void SetNetScuffleBox(CSQueryScuffleBoxRes res)
    {
        ScuffleBoxRes = res;
    }
    public void SetNetData(List<CSQueryMyRankRes.MyRankInfo> list)
    {
        netOwnerInfoList = list;
    }

    /// <summary>
    /// 枪王之王数据
    /// </summary>
    /// <param name="res"></param>
    public void SetNetData(CSGetDoubletapRecordRes res)
    {
        GunKingRes = res;
    }
    #endregion

    #region 获取网络数据

    /// <summary>
    /// Returns the first entry whose rank_type matches, or null if none matches or no list has been
    /// set.
    /// </summary>
    public CSQueryMyRankRes.MyRankInfo GetNetOwnerRankInfo(EnmRankType type)
    {
        if (netOwnerInfoList != null)
        {
            for (int i = 0; i < netOwnerInfoList.Count; i++)
            {
                if (netOwnerInfoList[i].rank_type == (int)type)
                {
                    return netOwnerInfoList[i];
                }
            }
        }
        return null;
    }
    #endregion

    /// <summary>
    /// Adds one battle to saveMatchData: a win adds a victory and a loss adds a defeat, and an MVP
    /// adds one. SetMatchType must have selected the record first.
    /// </summary>
    public void SetLocalData(int totalKill, bool mvp, bool win)
    {
        StorageAthleticsData data = saveMatchData;
        data.TotalKill += totalKill;
        data.TotalMVP += mvp ? 1 : 0;
        data.TotalVictory += win ? 1 : 0;
        data.TotalDefeat += win ? 0 : 1;
        data.TotalBattle += 1;
        data.Save();
    }

    public void SetScore(int totalScore)
    {
        saveMatchData.Score = totalScore;
        saveMatchData.Save();
    }

    /// <summary>
    /// Master has no case here, so saveMatchData keeps whatever was selected before.
    /// </summary>
    public void SetMatchType(MatchType matchType)
    {
        selectMatchType = matchType;
        switch (matchType)
        {
            case MatchType.Robot:
                saveMatchData = athleticsModel.GetLocalData(StorageAthleticsModel.AthleticsMode.TeamMode);
                break;
            case MatchType.PVP:
                saveMatchData = athleticsModel.GetLocalData(StorageAthleticsModel.AthleticsMode.ScoreMode);
                break;
            case MatchType.Melee:
                saveMatchData = athleticsModel.GetLocalData(StorageAthleticsModel.AthleticsMode.MeleeMode);
                break;
            case MatchType.GunKing:
                saveMatchData = athleticsModel.GetLocalData(StorageAthleticsModel.AthleticsMode.GunKing);
                break;
        }
    }

    #region 设置历史最高分
    /// <summary>
    /// Saves and checks grade tasks only when the new score is strictly above the stored best.
    /// </summary>
    public void SetCurMatchDataHighestScore(int TotalScore)
    {
        if (saveMatchData != null)
        {
            if (saveMatchData.HistoryHighestScore < TotalScore)
            {
                saveMatchData.HistoryHighestScore = TotalScore;
                saveMatchData.Save();

                CheckPVPGradTask(TotalScore);
            }
        }
    }
    //检查等级任务是否可以领取
    private void CheckPVPGradTask(int totalScore)
    {
        // Scans the grade rows from the end and reports only the first row whose pointDown the
        // score reaches. With pointDown values 0, 100 and 300 and a score of 250, the 100 row is
        // reported.
        var pvpGrads = DataCenter.Instance.PVPGradDB.GetAllList();
        if (pvpGrads != null && pvpGrads.Count > 0)
        {
            for (int i = pvpGrads.Count - 1; i >= 0; i--)
            {
                if (totalScore >= pvpGrads[i].pointDown)
                {
                    TaskMgr.Instance.On_Up_Dan_Grading(pvpGrads[i].id);
                    break;
                }
            }
        }
    }
    #endregion
    public void SetLevelID(int levelID)
    {
        selectLevelID = levelID;
    }

    /// <summary>
    /// Robot mode completes at once; the server modes finish asynchronously through OnMatchRes;
    /// Master fires the callback without building a list, so matchPlayerList keeps its previous
    /// contents.
    /// </summary>
    private void GenerateData()
    {
        switch (selectMatchType)
        {
            case MatchType.Robot:
                {
                    matchPlayerList = new List<MatchPlayer>();
                    // Builds the nine robots first. The owner's RandomTeam call then puts the
                    // owner on the side that has four, giving five against five, and the owner is
                    // inserted at index 0.
                    EnterRobotMatch();
                    // 生成自己的数据 主要为得到随机数在众多数据中得到随机index
                    matchPlayerList.Insert(0, AddOwnerData((RandomTeam())));

                    if (GenerateFinish != null)
                    {
                        GenerateFinish();
                    }
                }
                break;
            case MatchType.PVP:
                {
                    // OnMatchRes removes this listener on every path, so registering again for
                    // each request adds no duplicate handler.
                    HttpHelper.HH.AddListener(CSCmdType.CS_MATCH_RES, OnMatchRes);
                    RequestMatch((int)EnmMatchType.POINT);
                }
                break;
            case MatchType.Melee:
                {
                    HttpHelper.HH.AddListener(CSCmdType.CS_MATCH_RES, OnMatchRes);
                    RequestMatch((int)EnmMatchType.SHORTRANGE);
                }
                break;
            case MatchType.GunKing:
                {
                    HttpHelper.HH.AddListener(CSCmdType.CS_MATCH_RES, OnMatchRes);
                    RequestMatch((int)EnmMatchType.DOUBLETAP);
                }
                break;
            case MatchType.Master:
                {
                    if (GenerateFinish != null)
                    {
                        GenerateFinish();
                    }
                }
                break;
        }
    }

    public int GetLevelID()
    {
        return selectLevelID;
    }

    /// <summary>
    /// Sorts in place by teamType (None 0, Good 1, Bad 2). List.Sort is unstable, so the owner may
    /// leave index 0.
    /// </summary>
    public List<MatchPlayer> GetMatchDataListByPVP()
    {
        matchPlayerList.Sort(delegate (MatchPlayer left, MatchPlayer right) {
            return left.teamType.CompareTo(right.teamType);
        });
        
        return matchPlayerList;
    }

    public List<MatchPlayer> GetMatchDataList()
    {
        return matchPlayerList;
    }

    public MatchType GetMatchType()
    {
        return selectMatchType;
    }

    /// <summary>
    /// True for PVP, Melee and GunKing; Robot, and with it Practice and None, and Master are played
    /// locally.
    /// </summary>
    public bool IsServerMode()
    {
        return !(selectMatchType == MatchType.Robot || selectMatchType == MatchType.Master);
    }

    #region 进入比赛界面
    public int GunkingWin = 0;
    public int GunkingFaile = 0;
    public bool isEnroll = false;
    /// <summary>
    /// The callback and level are stored before GenerateData, because the Robot and Master paths
    /// invoke the callback at once.
    /// </summary>
    public void EnterMatchRoom(MatchType matchType, int levelID, System.Action onFinish)
    {
        GenerateFinish = onFinish;
        SetLevelID(levelID);
        GenerateData();
    }
    #endregion

    #region 请求服务器数据
    private void RequestMatch(int matchType)
    {
        var requestData = new CSMatchReq();
        requestData.match_type = matchType;
        // The attack value sent is the fire power of the equipped regular gun.
        requestData.role_attack = (int)GunMgr.Instance.GetEquipGunByType(GunMgr.GunType.Regula).curAttr.firePower;

        var attr = RoleMgr.Instance.GetEquipRole().GetPlayerConfigAttr();
        // HP is the base HP plus a per-level bonus for every level above 1, plus equipment HP. For
        // example, base 100, level 3, hpExtra 20 and extra 15 give 100 + 40 + 15 = 155.
        requestData.role_hp = attr.heroHp + (ExpLevelMgr.Instance.GetLevel() - 1) * attr.hpExtra + EquipDataMgr.Instance.GetExtraHp();
        requestData.role_level = ExpLevelMgr.Instance.GetLevel();
        HttpHelper.HH.SendMsg(CSCmdType.CS_MATCH_REQ, requestData, true);
    }

    /// <summary>
    /// Rebuilds matchPlayerList from the server reply. A null message or body skips the rebuild but
    /// still removes the listener and fires the callback.
    /// </summary>
    private void OnMatchRes(Message msg)
    {
        if(msg != null)
        {
            var matchRes = msg.Body<CSMatchRes>();
            if (matchRes != null)
            {
                if (matchRes.RetCode == 0)
                {
                    int count = 0;
                    switch ((EnmMatchType)matchRes.match_type)
                    {
                        case EnmMatchType.POINT:
                               // Capacity is both AI lists plus one for the owner.
                               matchPlayerList = new List<MatchPlayer>(matchRes.police_ai_data_list.Count + matchRes.bandit_ai_data_list.Count + 1);
                               count = matchRes.police_ai_data_list.Count;
                              for (int i = 0; i < count; i++)
                             {
                                   var data = new MatchPlayer(matchRes.police_ai_data_list[i], TeamType.Good, false);
                                   FaileProccess(data, defaultAIGunID, defaultGoodModelID);
                                   matchPlayerList.Add(data);
                               }

                                count = matchRes.bandit_ai_data_list.Count;
                              for (int i = 0; i < count; i++)
                             {
                                    var data = new MatchPlayer(matchRes.bandit_ai_data_list[i], TeamType.Bad, false);
                                    FaileProccess(data, defaultAIGunID, defaultBadModelID);
                                    matchPlayerList.Add(data);
                               }
                          // The owner is inserted at index 0; any role_camp other than Good puts
                          // the owner on the Bad side.
                          matchPlayerList.Insert(0, AddOwnerData(matchRes.role_camp == (int)TeamType.Good ? TeamType.Good : TeamType.Bad));
                            break;
                        // Melee has no sides, so every entry, the owner included, gets
                        // TeamType.None.
                        case EnmMatchType.SHORTRANGE:
                               matchPlayerList = new List<MatchPlayer>(matchRes.police_ai_data_list.Count + matchRes.bandit_ai_data_list.Count + 1);
                                count = matchRes.police_ai_data_list.Count;
                              for (int i = 0; i < count; i++)
                              {
                                    var data = new MatchPlayer(matchRes.police_ai_data_list[i], TeamType.None, false);
                                  FaileProccess(data, defaultAIGunID, defaultBadModelID);
                                  matchPlayerList.Add(data);
                              }

                              count = matchRes.bandit_ai_data_list.Count;
                              for (int i = 0; i < count; i++)
                              {
                                  var data = new MatchPlayer(matchRes.bandit_ai_data_list[i], TeamType.None, false);
                                    FaileProccess(data, defaultAIGunID, defaultGoodModelID);
                                  matchPlayerList.Add(data);
                              }
                              matchPlayerList.Insert(0, AddOwnerData(TeamType.None));
                            break;
                        // GunKing uses only the general AI list, and every player is
                        // TeamType.None.
                        case EnmMatchType.DOUBLETAP:
                              matchPlayerList = new List<MatchPlayer>(matchRes.general_ai_data_list.Count);
                              count = matchRes.general_ai_data_list.Count;
                              for (int i = 0; i < count; i++)
                              {
                                  var data = new MatchPlayer(matchRes.general_ai_data_list[i], TeamType.None, false);
                                  FaileProccess(data, defaultAIGunID, defaultBadModelID);
                                  matchPlayerList.Add(data);
                              }
                              matchPlayerList.Insert(0, AddOwnerData(TeamType.None));
                            break;
                    }
                }
                else
                {
                    // On a server error the tip is shown and the method returns, so GenerateFinish
                    // is not called.
                    TipMgr.Instance.SetNetTipInfo(matchRes.RetCode);    
                    HttpHelper.HH.RemoveListener(CSCmdType.CS_MATCH_RES, OnMatchRes);
                    return;
                }
            }
        }
        
        // Reached on success, on an unrecognised match_type (which leaves the list untouched), and
        // on a null message or body.
        HttpHelper.HH.RemoveListener(CSCmdType.CS_MATCH_RES, OnMatchRes);
        if (GenerateFinish != null)
        {
            GenerateFinish();
        }
    }


    /// <summary>
    /// Builds the local player's entry from the profile and the equipped role.
    /// </summary>
    private MatchPlayer AddOwnerData(TeamType teamType)
    {
        MatchPlayer data = new MatchPlayer();
        data.name = UserMgr.Instance.GetNickName();
        data.level = ExpLevelMgr.Instance.heroLevel;
        data.isOwn = true;
        data.icon = RoleMgr.Instance.GetEquipRole().GetPlayerConfigAttr().pic_pvp;
        data.teamType = teamType;
        // Reads saveMatchData through the singleton, so SetMatchType must already have run.
        data.score = Instance.saveMatchData.Score;
        data.model_id = RoleMgr.Instance.GetEquipRole().GetPlayerConfigAttr().heroModel;
        return data;
    }

    /// <summary>
    /// Changes only non-owner entries. A gun or model id with no row in its enemy table is replaced
    /// by the given default. The icon is then taken from ModelResDB for whichever model id remains.
    /// </summary>
    private void FaileProccess(MatchPlayer matchData, int defaultGunID, int defaultModelID)
    {
        if (!matchData.isOwn)
        {
            if (DataCenter.Instance.WeaponDataEnemyDB[matchData.gun_id] == null)
            {
                matchData.gun_id = defaultGunID;
            }
            if (DataCenter.Instance.EnemyAttrDB[matchData.model_id] == null)
            {
                matchData.model_id = defaultModelID;
            }
            matchData.icon = DataCenter.Instance.ModelResDB[matchData.model_id].pic_pvp;

        }
    }
    #endregion

    #region 创建模拟机数据
    /// <summary>
    /// Random.Range with ints excludes the upper bound, so each +1 makes the configured maximum
    /// reachable. For example, lvDowm 3 and lvUp 5 yield 3, 4 or 5.
    /// </summary>
    private MatchPlayer CreateRobert(PVPMate mate, TeamType teamType)
    {
        MatchPlayer data = new MatchPlayer();
        data.score = UnityEngine.Random.Range(mate.pointDownAi, mate.pointUpAi + 1);
        data.hp = UnityEngine.Random.Range(mate.hpDown, mate.hpUp + 1);
        data.damage = UnityEngine.Random.Range(mate.damageDowm, mate.damageUp + 1);
        data.level = UnityEngine.Random.Range(mate.lvDowm, mate.lvUp + 1);

        // aiId holds comma-separated ids and one is picked uniformly; if the text does not parse,
        // ai_id is left at 0.
        string[] arrAIid = mate.aiId.Split(',');
        Int32.TryParse(arrAIid[UnityEngine.Random.Range(0, arrAIid.Length)], out data.ai_id);

        data.teamType = teamType;
        data.isOwn = false;
        return data;
    }

    /// <summary>
    /// A coin flip picks a preferred side; if that side already holds (9 + 1) / 2 = 5, the other
    /// side is used. After nine calls the split is 5 and 4, and a tenth call always fills the
    /// smaller side.
    /// </summary>
    private TeamType RandomTeam()
    {
        if(UnityEngine.Random.Range(0,2) >= 1)
        {
            if(badRobotCount < (createRobotCount + 1) / 2)
            {
                badRobotCount++;
                return TeamType.Bad;
            }
            else
            {
                goodRobotCount++;
                return TeamType.Good;
            }
        }
        else
        {
            if(goodRobotCount < (createRobotCount + 1) / 2)
            {
                goodRobotCount++;
                return TeamType.Good;
            }
            else
            {
                badRobotCount++;
                return TeamType.Bad;
            }
        }
    }

    /// <summary>
    /// Builds createRobotCount robots from the PVPMate row whose score range contains the TeamMode
    /// score, with guns and models drawn from that row's weighted lists.
    /// </summary>
    private void ReadyParticipant()
    {
        //模拟随机机器人的等级选择建议参考 玩家的 等级  //服务器决定的原因

        var listMate = DataCenter.Instance.PVPMateDB.GetAllList();
        // The robots are tuned to the stored TeamMode score rather than to the player's level.
        var data = athleticsModel.GetLocalData(StorageAthleticsModel.AthleticsMode.TeamMode);
        int level = data.Score;
        // The last row is used when no row's range contains the score.
        PVPMate mate = listMate[listMate.Count - 1];
        for (int i = 0; i < listMate.Count; i++)
        {
            if ((level >= listMate[i].pointDowm && level <= listMate[i].pointUp))
            {
                mate = listMate[i];
                break;
            }
        }

        // Each list entry has the form id:weight and is split into parallel id and weight arrays.
        var arrGunStr = mate.gun.Split(',');
        int[] gunIds = new int[arrGunStr.Length];
        int[] gunWeight = new int[arrGunStr.Length];
        SplitTwoArray(arrGunStr, ref gunIds, ref gunWeight);

        var arrBadRole = mate.roleBandit.Split(',');
        var arrGoodRole = mate.rolePolice.Split(',');
        int[] goodRoleChangeWeight = new int[arrGoodRole.Length];
        int[] goodRoleIds = new int[arrGoodRole.Length];
        SplitTwoArray(arrGoodRole, ref goodRoleIds, ref goodRoleChangeWeight);

        int[] badRoleChangeWight = new int[arrBadRole.Length];
        int[] badRoleIds = new int[arrBadRole.Length];
        SplitTwoArray(arrBadRole, ref badRoleIds, ref badRoleChangeWight);

        // The model pool follows the team RandomTeam assigned: police models for Good and bandit
        // models for Bad.
        for (int i = 0; i < createRobotCount; i++)
        {
            var matchData = CreateRobert(mate, RandomTeam());
            matchData.gun_id = gunIds[GetIndexByWeight(gunWeight)];
            if (matchData.teamType == TeamType.Good)
            {
                matchData.model_id = goodRoleIds[GetIndexByWeight(goodRoleChangeWeight)];
                FaileProccess(matchData, defaultAIGunID, defaultGoodModelID);
            }
            else
            {
                matchData.model_id = badRoleIds[GetIndexByWeight(badRoleChangeWight)];
                FaileProccess(matchData, defaultAIGunID, defaultBadModelID);
            }
            matchData.name = robotName[i];
            matchPlayerList.Add(matchData);
        }
    }

    /// <summary>
    /// 
    /// 这两个函数用来测试一个机器人
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private MatchPlayer TestCreateRobot(TeamType type)
    {
        // Builds one robot from the row whose range contains 0. The model side is chosen by a
        // separate 50% roll rather than from the type argument.
        var listMate = DataCenter.Instance.PVPMateDB.GetAllList();
        int level = 0;
        PVPMate mate = listMate[listMate.Count - 1];
        for (int i = 0; i < listMate.Count; i++)
        {
            if ((level >= listMate[i].pointDowm && level <= listMate[i].pointUp))
            {
                mate = listMate[i];
                break;
            }
        }

        var arrGunStr = mate.gun.Split(',');
        int[] gunIds = new int[arrGunStr.Length];
        int[] gunWeight = new int[arrGunStr.Length];
        SplitTwoArray(arrGunStr, ref gunIds, ref gunWeight);

        var arrBadRole = mate.roleBandit.Split(',');
        var arrGoodRole = mate.rolePolice.Split(',');
        int[] goodRoleChangeWeight = new int[arrGoodRole.Length];
        int[] goodRoleIds = new int[arrGoodRole.Length];
        SplitTwoArray(arrGoodRole, ref goodRoleIds, ref goodRoleChangeWeight);

        int[] badRoleChangeWight = new int[arrBadRole.Length];
        int[] badRoleIds = new int[arrBadRole.Length];
        SplitTwoArray(arrBadRole, ref badRoleIds, ref badRoleChangeWight);

        var matchData = CreateRobert(mate, type);
        matchData.gun_id = gunIds[GetIndexByWeight(gunWeight)];
        if(UnityEngine.Random.Range(0f,1f) <= 0.5f)
        {
            matchData.model_id = goodRoleIds[GetIndexByWeight(goodRoleChangeWeight)];
            FaileProccess(matchData, defaultAIGunID, defaultGoodModelID);
            matchData.name = robotName[0];

        }
        else
        {
            matchData.model_id = badRoleIds[GetIndexByWeight(badRoleChangeWight)];
            FaileProccess(matchData, defaultAIGunID, defaultBadModelID);
            matchData.name = robotName[1];
        }
        return matchData;
    }

    /// <summary>
    /// 根据传入的权重计算随机下标
    /// </summary>
    /// <param name="weight">权重</param>
    /// <returns>index</returns>
    private int GetIndexByWeight(int[] weight)
    {
        // The weights are summed so that a uniform value can be scaled onto the combined range.
        float sumWeight = 0.0f;
        for (int i = 0; i < weight.Length; i++)
        {
            sumWeight += weight[i];
        }
        // Random.value lies in [0, 1], so randWeight lies between 0 and sumWeight.
        float randWeight = UnityEngine.Random.value;
        randWeight *= sumWeight;
        // Walks the weights, subtracting each one, until the remainder fits. For weights {2, 3, 5}
        // and value 0.45: 4.5 > 2, leaving 2.5; 2.5 <= 3, so index 1 is returned.
        for(int i = 0;i < weight.Length; i++)
        {
            if (randWeight <= weight[i])
                return i;
            randWeight -= weight[i];
        }
        // Returned when float rounding leaves a remainder above every weight; all-zero weights
        // already return 0 in the loop.
        return 0;
    }

    //将12:201,34:301这种数据分割分别填入两个数组
    private void SplitTwoArray(string[] source, ref int[] array1, ref int[] array2)
    {
        // For example, "12:201" puts 12 in array1[i] and 201 in array2[i]. A part that does not
        // parse leaves 0, and both arrays must be at least as long as source.
        for(int i = 0; i < source.Length; i++)
        {
            var splitFinal = source[i].Split(':');
            Int32.TryParse(splitFinal[0], out array1[i]);
            Int32.TryParse(splitFinal[1], out array2[i]);
        }
    }

    /// <summary>
    /// Shuffles matchPlayerList in place by swapping each position with a random index.
    /// </summary>
    private void BreakParticipant()
    {
        System.Random random = new System.Random();
        int index = 0;
        MatchPlayer temp = null;
        for (int i = 0; i < matchPlayerList.Count; i++)
        {
            index = random.Next(0, matchPlayerList.Count - 1);
            if (index != i)
            {
                temp = matchPlayerList[i];
                matchPlayerList[i] = matchPlayerList[index];
                matchPlayerList[index] = temp;
            }
        }
    }

    /// <summary>
    /// The team counters are reset here because RandomTeam balances against them; without the
    /// reset, counts from the previous match would skew the split.
    /// </summary>
    private void EnterRobotMatch()
    {
        goodRobotCount = 0;
        badRobotCount = 0;
        ReadyParticipant();
        BreakParticipant();
    }
    #endregion
}
