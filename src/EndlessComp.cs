/*
 * Runs the scoring and drop side of an endless-mode battle. Initialize reads the saved last score,
 * best score, entry wave and best wave from local storage, subscribes to the enemy-death,
 * level-clearance and battle-UI-ready messages, pre-creates five 2D gold effects and sets the gold
 * multiplier; Uninitialize removes the same three listeners. Each enemy death goes through
 * OnDeathHandle. It works out points from the hit location and the combo, adds them through
 * AddScore and shows them on the HUD. It then either credits the drop as gold with a
 * fly-to-counter effect, or tallies it as an item in dropList and the box counter. On level
 * clearance, UpdateScore stores the best score and uploads it together with the best wave.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using rallario;
using UnityEngine;

/// <summary>
/// Endless mode battle component
/// </summary>
public class EndlessComp : ModeCompBase
{
    /// <summary>
    /// Storage slot whose value Initialize loads into LastFiveTimes and UpdateEnterScore
    /// overwrites.
    /// </summary>
    protected StorageModel EnterScore;               // Score save when last challenge
    /// <summary>
    /// Multiplier applied to each gold drop; Initialize sets it to 3 or 1 through
    /// IsFirstTimeToChallenge.
    /// </summary>
    public int rate = 1;                          // gold calculate rate
    /// <summary>
    /// Next entry of goldTwoDimensional for PlayGoldCollect, kept within 0..4.
    /// </summary>
    private int index = 0;
    /// <summary>
    /// Running total of gold credited this battle, after the rate multiplier; passed to
    /// PlayGoldCollect for the counter label.
    /// </summary>
    public int goldNum = 0;           // Gold collected count
    /// <summary>
    /// Counts non-gold drop events, one per death, regardless of the item count.
    /// </summary>
    public int boxNum = 0;            // Drop box count
    protected StorageModel LocalScore;                         // locak save score
    /// <summary>
    /// Points awarded for the most recent enemy death, set by OnDeathHandle.
    /// </summary>
    protected float savePoints = 0;                      // Point save
    protected string pointType;               // Point type
    protected StorageModel EnterWave;                // save wave
    protected int enterWave;                         // wave num
    protected StorageModel MaxWave;                  // save max wave
    /// <summary>
    /// Best wave reached; SaveMaxWave only ever raises it, and it is sent with each score upload.
    /// </summary>
    protected int maxWave;                         // max wave num
    private UILabel lblBoxNum;
    /// <summary>
    /// Pool of five pre-instantiated 2D gold effects, recycled by PlayGoldCollect.
    /// </summary>
    GameObject[] goldTwoDimensional;
    /// <summary>
    /// Holds one entry per distinct UniqueID among non-gold drops.
    /// </summary>
    public List<DropMgr.DropItem> dropList = new List<DropMgr.DropItem>();  // drop item list


    /// <summary>
    /// 积 分
    /// </summary>
    public float LastFiveTimes { get; set; }

    /// <summary>
    /// 当前积分
    /// </summary>
    public float LastScore { get; set; }

    /// <summary>
    /// 最高积分
    /// </summary>
    public float MaxScore { get; set; }

    /// <summary>
    /// Handler initization
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();

        DataStatistics.StatisticsEndlessEnter(ChapterState.LoadFinish);
        SdkSys.Instance.RequestPush("endnessPush", LevelSys.Instance.GetCurLevelAttr().id_sta.ToString());
        EnterScore = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_Last_Score);
        // An empty stored value means there was no previous run, so the score starts at 0; a
        // non-numeric value makes float.Parse throw.
        LastFiveTimes = !string.IsNullOrEmpty(EnterScore.SaveValue) ? float.Parse(EnterScore.SaveValue) : 0;

        //排行榜积分
        LocalScore = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_Max_Score);
        MaxScore = !string.IsNullOrEmpty(LocalScore.SaveValue) ? float.Parse(LocalScore.SaveValue) : 0;

        //读取进入波数
        EnterWave = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_Enter_Wave);
        // Unlike the score and best-wave slots, an empty entry-wave slot defaults to 1.
        enterWave = !string.IsNullOrEmpty(EnterWave.SaveValue) ? int.Parse(EnterWave.SaveValue) : 1;
        //读取最高波数
        MaxWave = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_Max_Wave);
        maxWave = !string.IsNullOrEmpty(MaxWave.SaveValue) ? int.Parse(MaxWave.SaveValue) : 0;

        // These three subscriptions must match the RemoveListener calls in Uninitialize, or the
        // handlers outlive the component.
        Messenger.AddListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", OnDeathHandle);
        Messenger.AddListener<bool>("MSG_LEVEL_CLEARANCE", UpdateScore);
        Messenger.AddListener("MSG_BATTLEUI_INITED", RefreshBattle);
        m_type = ModeComponentType.COMP_ENDLESS;

        // Five effects are created up front and start hidden, so PlayGoldCollect reuses them
        // instead of instantiating one per gold drop.
        goldTwoDimensional = new GameObject[5];
        GameObject goldObjTwoDimensional;
        GameObject fly_OBJ_Two_Dimensional;
        for (int i = 0; i < 5; i++)
        {
            goldObjTwoDimensional = UnGfx.Load("Prefabs/Effect/ef_jinbi_2D") as GameObject;
            fly_OBJ_Two_Dimensional = GameObject.Instantiate(goldObjTwoDimensional);
            goldTwoDimensional[i] = fly_OBJ_Two_Dimensional;
            goldTwoDimensional[i].SetActive(false);
        }

        // Because IsFirstTimeToChallenge resets the stored count, the tripled rate applies to this
        // battle only, until that count becomes non-zero again.
        rate = IsFirstTimeToChallenge();
    }

    /// <summary>
    /// Handler uninitization
    /// </summary>
    public override void Uninitialize()
    {
        base.Uninitialize();

        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", OnDeathHandle);
        Messenger.RemoveListener<bool>("MSG_LEVEL_CLEARANCE", UpdateScore);
        Messenger.RemoveListener("MSG_BATTLEUI_INITED", RefreshBattle);
    }

    /// <summary>
    /// Refresh battle UI
    /// </summary>
    private void RefreshBattle()
    {
        // F0 shows fractional scores from the 1.5x head-shot factor as whole numbers.
        BattleMgr.Ins.uiBattle.lastScore.text = LastScore.ToString("F0");
        BattleMgr.Ins.uiBattle.highScore.text = MaxScore.ToString("F0");
    }

    /// <summary>
    /// Update score
    /// </summary>
    /// <param name="isBool"></param>
    private void UpdateScore(bool isBool)
    {
        // Only a new best is written back, but the upload below always sends MaxScore, so a run
        // that did not beat the record re-sends the old best.
        if (LastScore > MaxScore)
        {
            MaxScore = LastScore;
            LocalScore.SaveValue = MaxScore.ToString();
            LocalScore.Save();
        }
        CSUploadScoreReq upScore = new CSUploadScoreReq();
        // 2 is the rank type that UIRank.SetInfo shows with a wave column.
        upScore.rank_type = 2;     // rank type
        // The cast truncates rather than rounds: 1234.9 uploads as 1234.
        upScore.score = (int)MaxScore;   // score
        upScore.wave_num = maxWave;   // wave
        Net.HttpHelper.HH.SendMsg(CSCmdType.CS_UPLOAD_SCORE_REQ, upScore);
    }

    /// <summary>
    /// 保存本次积分
    /// </summary>
    public void UpdateEnterScore()
    {
        // Copies this run's score into the slot that Initialize reads back as LastFiveTimes next
        // time.
        LastFiveTimes = LastScore;
        EnterScore.SaveValue = LastFiveTimes.ToString();
        EnterScore.Save();
    }

    /// <summary>
    /// add score
    /// </summary>
    /// <param name="count"></param>
    public void AddScore(float count)
    {
        LastScore += count;
        // Stores the live score as the best and shows it as soon as it passes MaxScore. MaxScore
        // itself stays unchanged until UpdateScore, so this comparison keeps using the value from
        // the start of the battle.
        if (LastScore > MaxScore)
        {
            BattleMgr.Ins.uiBattle.highScore.text = LastScore.ToString();
            LocalScore.SaveValue = LastScore.ToString();
            LocalScore.Save();
        }
    }

    /// <summary>
    /// Save endless wave
    /// </summary>
    /// <param name="count"></param>
    public void SaveEndlessWave(int count)
    {
        // Overwrites unconditionally, unlike SaveMaxWave.
        EnterWave.SaveValue = count.ToString();
        EnterWave.Save();
    }

    /// <summary>
    ///  Save maxwave
    /// </summary>
    /// <param name="count"></param>
    public void SaveMaxWave(int count)
    {
        // Only raises the record: saving wave 7 when maxWave is 9 does nothing.
        if (count > maxWave)
        {
            maxWave = count;
            MaxWave.SaveValue = count.ToString();
            MaxWave.Save();
        }
    }

    /// <summary>
    /// Handler death event
    /// </summary>
    /// <param name="target"></param>
    /// <param name="info"></param>
    private void OnDeathHandle(Agent target, AgentActionDeath info)
    {
        EnemyAttr attr = target.BlackBoard.ModelData.EAttr;
        Vector3 pos = target.Transform.position;
        // Combo count is read from the HUD at the moment of death; a value below 1 means no combo
        // bonus.
        int comboNum = BattleMgr.Ins.uiBattle.HUDRoot.GetComponent<UIHUDRoot>().ComboNum;
        // With attr.points = 100, a head shot without combo gives 150 and a head shot at combo 3
        // gives 150 + 2 × 200 = 550. A body hit at combo 3 gives 100 + 400 = 500. Any combo total
        // above 5000 is clamped: a head shot at combo 30 gives 150 + 5800, which becomes 5000.
        if (info.BodyPart == BodyPart.Head)
        {
            if (comboNum < 1)
            {
                savePoints = attr.points * 1.5f;
                pointType = "爆头积分";
            }
            else
            {
                // Combo 1 adds (1 − 1) × 200 = 0, yet still gets the combo label.
                float tmpCount = attr.points * 1.5f + (comboNum - 1) * 200;
                if (tmpCount > 5000)
                {
                    tmpCount = 5000;
                }
                savePoints = tmpCount;
                pointType = "连杀积分";
            }
        }
        else
        {
            if (comboNum < 1)
            {
                savePoints = attr.points;
                pointType = "普通积分";
            }
            else
            {
                float tmpCount = attr.points + (comboNum - 1) * 200;
                if (tmpCount > 5000)
                {
                    tmpCount = 5000;
                }
                savePoints = tmpCount;
                pointType = "连杀积分";
            }

        }

        // Score is added before the health check, so it counts even when the attacker's health is
        // 0 and only the popup is skipped.
        AddScore(savePoints);

        //Refresh UI
        if (info.Attacker.BlackBoard.Health > 0)
        {
            UIRefresh(savePoints, pointType);
        }

        int count;
        //Drop--------
        DropMgr.DropItem item = DropMgr.GetDrop(attr.dropId);
        // Gold drops go straight to currency; every other type is stacked into dropList and
        // broadcast as a level drop.
        if (item.type == GoodsFactory.Types.TFire_Gold)  // Gold
        {
            // Example: a drop of 10 gold at rate 3 credits 30; a zero-count drop adds nothing and
            // plays no effect.
            count = item.Count * rate;
            goldNum += count;
            if (count > 0)
            {
                DataStatistics.changeType = ChangeType.EndlessReward;
                CurrencyMgr.Instance.AddGold(count);
                // Play burst collect gole
                GameObject gold = UnGfx.Load("Prefabs/Effect/ef_jinbi_3D") as GameObject;
                GameObject fly_gold = GameObject.Instantiate(gold);
                // Parented to the dying enemy, 2 units above it, so the burst follows that
                // transform.
                fly_gold.transform.parent = target.Transform;
                fly_gold.transform.localPosition = new Vector3(0, 2f, 0);
                // Stop followed by Play restarts the burst particle from its beginning.
                fly_gold.transform.Find("jinbi_baozha").GetComponent<ParticleSystem>().Stop();
                fly_gold.transform.Find("jinbi_baozha").GetComponent<ParticleSystem>().Play();
                // pos was captured before the coroutine's delay, so the 2D effect starts where the
                // enemy died.
                Client.StartMonoCoroutine(PlayGoldCollect(pos, goldNum));
            }

        }
        else
        {
            bool hasRecord = false;
            //Nonmoney
            for (int i = 0; i < dropList.Count; i++)
            {
                // Matching on UniqueID merges repeat drops into one record.
                if (item.UniqueID == dropList[i].UniqueID)
                {
                    DropMgr.DropItem temporaryItem = dropList[i];
                    temporaryItem.Count = temporaryItem.Count + item.Count;
                    hasRecord = true;
                    break;
                }
            }
            if (!hasRecord)
            {
                dropList.Add(item);
            }
            GoodsFactory.GoodsStandard goods = new GoodsFactory.GoodsStandard();
            goods.GoodsID = item.UniqueID;
            goods.GoodsType = item.type;
            goods.Number = item.Count;
            // The broadcast carries this drop's own count, not the merged total.
            Messenger.Broadcast<GoodsFactory.GoodsStandard>("MSG_LEVEL_ENEMY_DROP", goods);
            boxNum++;
            // The treasure label is looked up on the first non-gold drop and then cached.
            if (lblBoxNum == null)
            {
                lblBoxNum = BattleMgr.Ins.uiBattle.treasure.GetComponentInChildren<UILabel>();
            }
            // boxNum counts drops, not items: two drops of 3 items each show X2.
            lblBoxNum.text = "X" + boxNum.ToString();
        }
        //Dropend-----------------
    }
    /// <summary>
    /// Waits 0.7 s so the 3D burst plays first. It then takes the pooled 2D effect at index, places
    /// it at the enemy's screen position mapped into UI space, and tweens it over 0.5 s to the gold
    /// counter.
    /// </summary>
    private System.Collections.IEnumerator PlayGoldCollect(Vector3 pos, int num)
    {
        yield return new WaitForSeconds(0.7f);
        // Keeps index inside the five-entry pool.
        if (index == 5)
        {
            index = 0;
        }
        // slot keeps the chosen entry for the finish callback, which hides it; index itself
        // advances only in that callback, modulo 5.
        int slot = index;
        goldTwoDimensional[index].transform.parent = BattleMgr.Ins.uiBattle.transform;
        goldTwoDimensional[index].transform.localScale = Vector3.one;
        // Maps the world position to screen coordinates with the game camera, then back to world
        // space with the UI camera, and uses the result as the local position under the battle UI.
        goldTwoDimensional[index].transform.localPosition = UICamera.mainCamera.ScreenToWorldPoint(GameCamera.Instance.MainCamera.WorldToScreenPoint(pos));
        goldTwoDimensional[index].SetActive(true);
        goldTwoDimensional[index].transform.Find("ef_jinbi_huishou/ef_Gold_collect").GetComponent<Animation>().Play();
        TweenPosition.Begin(goldTwoDimensional[index], 0.5f, BattleMgr.Ins.uiBattle.gold.transform.localPosition).SetOnFinished
          (delegate() {
              goldTwoDimensional[slot].SetActive(false);
              index = (index + 1) % 5;
              // Shows the goldNum value captured when the drop that started this effect happened.
              BattleMgr.Ins.uiBattle.gold.GetComponentInChildren<UILabel>().text = "X" + num.ToString();
              Client.StopMonoCoroutine(PlayGoldCollect(pos, num));
          });

    }


    /// <summary>
    /// UI 改变
    /// </summary>
    /// <param name="point"></param>
    ///<param name="type"></param>
    private void UIRefresh(float point, string type)
    {
        BattleMgr.Ins.uiBattle.lastScore.text = LastScore.ToString("F0");
        // PlayScore receives this kill's points and the label chosen in OnDeathHandle.
        BattleMgr.Ins.uiBattle.HUDRoot.GetComponent<UIHUDRoot>().PlayScore(point,type);
    }

    /// <summary>
    /// check is first time to challenge endless
    /// </summary>
    /// <returns></returns>
    private int IsFirstTimeToChallenge()
    {
        // Reads record 1 of the challenge data. A non-zero Times is reset to 0 and saved, and the
        // rate returned is 3; otherwise the rate is 1.
        StorageChallengeDataModel storageData = LocalStorageMgr.Instance.GetLocalData<StorageChallengeDataModel>(GoodsFactory.Types.TFire_ChallengeData);
        StorageChallengeData data = storageData.GetLocalData(1);
        if (data.Times != 0)
        {
            data.Times = 0;
            data.Save();
            return 3;
        }
        return 1;
    }
}
