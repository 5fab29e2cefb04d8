/*
 * Fills the pre-battle level panel. Awake finds each child widget by its path in the hierarchy and
 * hooks up the VIP, start and role buttons. The Refresh methods then fill in the role, the task
 * targets, the rewards and the equipped-weapon slots from the level tables and the manager
 * singletons. UILevelCommonMgr decides which Refresh calls run for each level type.
 * RefreshRewardInfo and RefreshStringReward share the gold/exp containers and the rewardDes label,
 * and each one switches off the other's widgets. Weapon slot i always reads the equipped gun
 * stored under key i + 1.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using UnityEngine;


public class UILevelCommon : UIBase
{
    /// <summary>
    /// Signature of the parameterless callback that the start button runs through GotoBattle.
    /// </summary>
    public delegate void ClickGoBattle();
    public GameObject roleInfo;
    public GameObject taskInfo;
    public GameObject rewardInfo;
    public GameObject weaponInfo;
    public GameObject btnRole;
    public GameObject btnStart;
    public UISprite sprStart;
    public UILabel lblForBtn;
    /// <summary>
    /// Static, so every panel instance shares it. StartGame calls it only when it is non-null, so
    /// tapping start does nothing until outside code assigns it.
    /// </summary>
    public static ClickGoBattle GotoBattle;

    public UITexture roleTxt;
    public UILabel roleName;
    public UILabel roleLevel;

    //quest info
    public UILabel taskTitle;

    //reward info
    public GameObject goGold;
    public GameObject goExp;
    public UILabel lblGold;
    public UILabel lblExp;
    public GameObject btnVIP;
    public GameObject VIP;
    public GameObject getVIP;
    public UITexture weaponPiece;
    public UILabel pieceName;
    public UITexture weaponPiece2;
    public UILabel piece2Name;

    //weapon info
    public int m_type = 4;
    public UITexture[] weaponIcon;
    public UILabel[] weaponName;
    public UILabel[] weaponFight;
    public GameObject[] forbidUsing;

    /// <summary>
    /// The three task target rows, bound in Awake to TaskInfo/Grid/TargetItem1 through TargetItem3.
    /// </summary>
    public UITargetItem[] targets;
    public UILabel lblTaskDes;

    //dress down item
    public GameObject[] changeItems;
    public UITexture[] subItems;

    //fight
    public GameObject fightNeed;
    public UILabel fightNeedLabel;

    public UILabel rewardDes;

    /// <summary>
    /// Loaded once in Awake from local storage. RefreshRewardInfo reads it to get the saved
    /// difficulty of a challenge level.
    /// </summary>
    StorageChallengeDataModel challengeDataModel;

    public GameObject forbidClick;

    /// <summary>
    /// Runs the base setup first, then binds the widgets. Each lookup assumes the child exists: a
    /// missing or renamed node makes .gameObject or GetComponent fail on a null Transform.
    /// </summary>
    void Awake()
    {
        base.Awake();
        roleInfo = transform.Find("RoleInfo").gameObject;
        taskInfo = transform.Find("TaskInfo").gameObject;
        rewardInfo = transform.Find("RewardInfo").gameObject;
        weaponInfo = transform.Find("WeaponInfo").gameObject;
        btnStart = transform.Find("btnStart").gameObject;
        sprStart = transform.Find("btnStart/Sprite").GetComponent<UISprite>();
        lblForBtn = transform.Find("LabelForBtn").GetComponent<UILabel>();

        fightNeed = transform.Find("fightNeed").gameObject;
        fightNeedLabel = transform.Find("fightNeed/Label").GetComponent<UILabel>();

        btnRole = transform.Find("RoleInfo/Sprite").gameObject;
        rewardDes = transform.Find("RewardInfo/rewardDes").GetComponent<UILabel>();

        forbidClick = transform.Find("ForbidClick").gameObject;

        roleTxt = transform.Find("RoleInfo/Texture").GetComponent<UITexture>();
        roleName = transform.Find("RoleInfo/name").GetComponent<UILabel>();
        roleLevel = transform.Find("RoleInfo/level").GetComponent<UILabel>();

        taskTitle = transform.Find("TaskInfo/Sprite/title").GetComponent<UILabel>();
        lblTaskDes = transform.Find("TaskInfo/Label").GetComponent<UILabel>();

        lblGold = transform.Find("RewardInfo/gold/lblNum").GetComponent<UILabel>();
        lblExp = transform.Find("RewardInfo/exp/lblNum").GetComponent<UILabel>();
        btnVIP = transform.Find("RewardInfo/VIP/btnActive").gameObject;
        VIP = transform.Find("RewardInfo/VIP").gameObject;
        getVIP = transform.Find("RewardInfo/getVIP").gameObject;
        weaponPiece = transform.Find("RewardInfo/reward1").GetComponent<UITexture>();
        pieceName = transform.Find("RewardInfo/reward1/Label").GetComponent<UILabel>();
        weaponPiece2 = transform.Find("RewardInfo/reward2").GetComponent<UITexture>();
        piece2Name = transform.Find("RewardInfo/reward2/Label").GetComponent<UILabel>();
        goGold = transform.Find("RewardInfo/gold").gameObject;
        goExp = transform.Find("RewardInfo/exp").gameObject;

        // The per-slot arrays get m_type entries, while the targets array is fixed at three.
        weaponIcon = new UITexture[m_type];
        weaponName = new UILabel[m_type];
        weaponFight = new UILabel[m_type];
        forbidUsing = new GameObject[m_type];
        targets = new UITargetItem[3];
        changeItems = new GameObject[m_type];
        subItems = new UITexture[m_type];

        // Builds paths such as "TaskInfo/Grid/TargetItem1" for i = 0.
        for (int i = 0; i < 3; i++)
        {
            string targetName = new StringBuilder().Append("TaskInfo/Grid/TargetItem").Append(i + 1).ToString();
            targets[i] = transform.Find(targetName).GetComponent<UITargetItem>();
        }
        // For i = 1 this builds paths under "WeaponInfo/weaponType2". The lock Sprite sits
        // directly under the weaponTypeN node, and other code uses that node, its parent, as the
        // slot's toggle and click target.
        for (int i = 0; i < m_type; i++)
        {
            string lockName = new StringBuilder().Append("WeaponInfo/weaponType").Append(i + 1).Append("/Sprite").ToString();
            string iconName = new StringBuilder().Append("WeaponInfo/weaponType").Append(i + 1).Append("/subItem/icon").ToString();
            string nameName = new StringBuilder().Append("WeaponInfo/weaponType").Append(i + 1).Append("/subItem/name").ToString();
            string fightName = new StringBuilder().Append("WeaponInfo/weaponType").Append(i + 1).Append("/subItem/lbl_fight").ToString();
            string spriteName = new StringBuilder().Append("WeaponInfo/weaponType").Append(i + 1).Append("/subItem").ToString();
            string changeName = new StringBuilder().Append("WeaponInfo/weaponType").Append(i + 1).Append("/subItem/change").ToString();

            forbidUsing[i] = transform.Find(lockName).gameObject;
            weaponIcon[i] = transform.Find(iconName).GetComponent<UITexture>();
            weaponName[i] = transform.Find(nameName).GetComponent<UILabel>();
            weaponFight[i] = transform.Find(fightName).GetComponent<UILabel>();
            changeItems[i] = transform.Find(changeName).gameObject;
            subItems[i] = transform.Find(spriteName).GetComponent<UITexture>();
        }

        // Assigning onClick replaces any handler already set on these buttons instead of adding
        // one.
        UIEventListener.Get(btnVIP).onClick = BuyVIP;
        UIEventListener.Get(btnStart).onClick = StartGame;
        UIEventListener.Get(btnRole).onClick = ShowRole;

        // The storage lookup is cast to the challenge model that RefreshRewardInfo queries later.
        challengeDataModel = LocalStorageMgr.Instance.GetLocalData<StorageChallengeDataModel>(GoodsFactory.Types.TFire_ChallengeData) as StorageChallengeDataModel;
    }

    /// <summary>
    /// Shows the recommended-power hint only when no equipped gun beats the level's power. Example:
    /// with a power of 500 and guns of 400 and 520, the 520 gun exceeds it and the hint hides. If
    /// every gun is at or below 500, or no gun is equipped, the hint shows the level's power.
    /// </summary>
    public void NeedShowFight(int levelID)
    {
        LevelAttr levelAttr = DataCenter.Instance.LevelAttrDB[levelID];
        bool isShowNeedFight = true;
        for (int i = 0; i < m_type; i++)
        {
            // Slot keys run from 1 to m_type, and empty slots are skipped.
            if (GunMgr.Instance.EquipGun.ContainsKey(i + 1))
            {
                // Combat power is truncated to int before the strict comparison, so a power equal
                // to the level's counts as not exceeding it.
                if ((int)GunMgr.Instance.EquipGun[i + 1].curCombatPower > levelAttr.power)
                {
                    isShowNeedFight = false;
                    break;
                }
            }
        }
        fightNeed.SetActive(isShowNeedFight);
        if (isShowNeedFight)
        {
            fightNeedLabel.text = new StringBuilder().Append("推荐战力：").Append(levelAttr.power).ToString();
        }
    }

    /// <summary>
    /// Opens the role view of the bag from the right, then switches off the UIToggle on every
    /// weapon slot node, the parent of each lock sprite.
    /// </summary>
    void ShowRole(GameObject go)
    {
        UIBagCommonMgr.Instance.LoadUIFromRight(UIBagCommonMgr.ShowType.Role);
        for (int i = 0; i < m_type; i++)
        {
            forbidUsing[i].transform.parent.GetComponent<UIToggle>().Set(false, true);
        }
    }

    void StartGame(GameObject go)
    {
        if (GotoBattle != null)
        {
            GotoBattle();
        }
    }

    /// <summary>
    /// Opens the SDK purchase popup for the VIP gift's pay point, tagged with the level-window
    /// position and the current normal level id.
    /// </summary>
    void BuyVIP(GameObject go)
    {   
        SdkSys.Instance.RequestPop(BuyMgr.Instance.GetTruePayPoint(GameGoodsID.VIPGift), SdkSys.GetSDKPosition(SdkSys.SDKPosition.levelWindow), LevelPatternMgr.Instance.GetNormalLevelID());
    }

    /// <summary>
    /// Name and picture come from the equipped role's config. The level comes from ExpLevelMgr,
    /// truncated to int, giving for example "Lv.12".
    /// </summary>
    public void RefreshRoleInfo()
    {
        PlayerAttr roleAttr = RoleMgr.Instance.EquipRole.GetPlayerConfigAttr();
        roleName.text = roleAttr.heroName;
        UIHelper.SetTexture(roleTxt, roleAttr.pic);
        roleLevel.text = new StringBuilder().Append("Lv.").Append((int)ExpLevelMgr.Instance.heroLevel).ToString();
    }

    /// <summary>
    /// A target gets its star when its stored task id is positive. With no stored record for the
    /// level, all three stay unstarred. The explanation text always comes from the level config.
    /// </summary>
    public void RefreshTaskInfo(int levelID)
    {
        LevelAttr levelAttr = DataCenter.Instance.LevelAttrDB[levelID];
        StorageLevelData levelData = LevelPatternMgr.Instance.GetStorageLevelData(levelAttr.id);
        if (levelData != null)
        {
            targets[0].SetStar(levelData.taskID1 > 0, levelAttr.mission1explain);
            targets[1].SetStar(levelData.taskID2 > 0, levelAttr.mission2explain);
            targets[2].SetStar(levelData.taskID3 > 0, levelAttr.mission3explain);
        }
        else
        {
            targets[0].SetStar(false, levelAttr.mission1explain);
            targets[1].SetStar(false, levelAttr.mission2explain);
            targets[2].SetStar(false, levelAttr.mission3explain);
        }        
    }

    public void RefreshRewardInfo(int levelID)
    {
        LevelAttr levelAttr = DataCenter.Instance.LevelAttrDB[levelID];

        // Undoes the text mode left by RefreshStringReward: it brings the gold/exp containers back
        // and hides rewardDes.
        if (!lblGold.transform.parent.gameObject.activeSelf || rewardDes.gameObject.activeSelf)
        {
            lblGold.transform.parent.gameObject.SetActive(true);
            lblExp.transform.parent.gameObject.SetActive(true);
            rewardDes.gameObject.SetActive(false);
        }
        // goGold and goExp are the same nodes as the label parents reactivated above, so PVP and
        // endless levels still end up without gold and exp.
        goGold.SetActive(levelAttr.levelType != (int)LevelType.Level_PVP_Type && levelAttr.levelType != (int)LevelType.Level_Endless_Type);
        goExp.SetActive(levelAttr.levelType != (int)LevelType.Level_PVP_Type && levelAttr.levelType != (int)LevelType.Level_Endless_Type);
        lblGold.text = levelAttr.rewardGold.ToString();
        lblExp.text = levelAttr.rewardExp.ToString();
        // Challenge levels take their drop table from the boss challenge table. Every other level
        // uses its randomReward id.
        int dropId = 0;
        if (levelAttr.levelType == (int)LevelType.Level_Challenge_Type)
        {
            // Difficulty stays 1 when no challenge record is saved for this level.
            int difficulty = 1;
            if (challengeDataModel.GetLocalData(levelID) != null)
            {
                difficulty = challengeDataModel.GetLocalData(levelID).Difficulty;
            }
            // Builds a query such as "... where bossType = 7 and subType = 2", using the level id
            // as bossType. The first matching row's enemy decides the drop table, so at least one
            // row must match.
            string condition1=new StringBuilder().Append("select * from ")
                .Append(BossChallengeConfig.tableName)
                .Append(" where bossType = ").Append(levelID)
                .Append(" and subType = ").Append(difficulty).ToString();      

            int enemyId = DataCenter.Instance.BossChallengeConfigDB.Query(condition1)[0].enemyId;

            dropId = DataCenter.Instance.EnemyAttrDB[enemyId].dropId;
        }
        else
        {
            dropId = levelAttr.randomReward;
        }

        // A drop id of zero or less hides both reward icons.
        if (dropId > 0)
        {
            DropConfig dropConfigAttr = DataCenter.Instance.DropConfigDB[dropId];

            // Collects the item id of each of the five drop entries whose count is positive, in
            // entry order.
            List<int> nums = new List<int>();
            if (dropConfigAttr.num1 > 0)
            {
                nums.Add(dropConfigAttr.id1);
            }
            if (dropConfigAttr.num2 > 0)
            {
                nums.Add(dropConfigAttr.id2);
            }
            if (dropConfigAttr.num3 > 0)
            {
                nums.Add(dropConfigAttr.id3);
            }
            if (dropConfigAttr.num4 > 0)
            {
                nums.Add(dropConfigAttr.id4);
            }
            if (dropConfigAttr.num5 > 0)
            {
                nums.Add(dropConfigAttr.id5);
            }
            // Only the first two collected ids are shown. Example: if entries 1, 3 and 4 have
            // counts, id1 and id3 appear.
            if (nums.Count > 2)
            {
                nums.RemoveRange(2, nums.Count - 2);
            }

            if (nums.Count == 0)
            {
                weaponPiece.gameObject.SetActive(false);
                weaponPiece2.gameObject.SetActive(false);
            }
            else if (nums.Count == 1)
            {
                Items itemAttr = DataCenter.Instance.ItemsDB[nums[0]];
                weaponPiece.gameObject.SetActive(true);
                weaponPiece2.gameObject.SetActive(false);
                pieceName.text = itemAttr.name;
                // Items of type 2 get their texture set with the extra arguments 128 and 64; all
                // other types use the default call.
                if (itemAttr.type == 2)
                {
                    UIHelper.SetTexture(weaponPiece, itemAttr.pic, 128, 64);
                }
                else
                {
                    UIHelper.SetTexture(weaponPiece, itemAttr.pic);
                }
                // A single icon sits at x = 126, about midway between the two-icon positions 55
                // and 198.
                weaponPiece.transform.localPosition = new Vector3(126, -100, 0);
            }
            else
            {
                Items itemOneAttr = DataCenter.Instance.ItemsDB[nums[0]];
                weaponPiece.gameObject.SetActive(true);
                pieceName.text = itemOneAttr.name;
                if (itemOneAttr.type == 2)
                {
                    UIHelper.SetTexture(weaponPiece, itemOneAttr.pic, 128, 64);
                }
                else
                {
                    UIHelper.SetTexture(weaponPiece, itemOneAttr.pic);
                }
                weaponPiece.transform.localPosition = new Vector3(55, -100, 0);

                Items itemTwoAttr = DataCenter.Instance.ItemsDB[nums[1]];
                weaponPiece2.gameObject.SetActive(true);
                piece2Name.text = itemTwoAttr.name;
                if (itemTwoAttr.type == 2)
                {
                    UIHelper.SetTexture(weaponPiece2, itemTwoAttr.pic, 128, 64);
                }
                else
                {
                    UIHelper.SetTexture(weaponPiece2, itemTwoAttr.pic);
                }
                weaponPiece2.transform.localPosition = new Vector3(198, -100, 0);
            }
        }
        else
        {
            weaponPiece.gameObject.SetActive(false);
            weaponPiece2.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Updates only the slots that have an equipped gun; the others are left as they are.
    /// </summary>
    public void RefreshWeaponInfo()
    {
        for (int i = 0; i < m_type; i++)
        {
            if (GunMgr.Instance.EquipGun.ContainsKey(i + 1))
            {
                subItems[i].gameObject.SetActive(true);
                UIStorage.SetGunQualityTexture(subItems[i], (int)GunMgr.Instance.EquipGun[i + 1].WeaponQualityGrade);
                UIHelper.SetTexture(weaponIcon[i], GunMgr.Instance.EquipGun[i + 1].WeaponConfig.weaponPic, false);
                // Produces text such as "Name  Lv.3".
                weaponName[i].text = GunMgr.Instance.EquipGun[i + 1].WeaponConfig.weaponName + "  Lv." + GunMgr.Instance.EquipGun[i + 1].WeaponLv;
                weaponFight[i].text = GunMgr.Instance.EquipGun[i + 1].curCombatPower.ToString();
            }
        }
    }

    /// <summary>
    /// Switches TaskInfo into description mode: a fixed title, the level's levelTrigger text, and
    /// the three target rows hidden.
    /// </summary>
    public void RefreshPVPTask(int levelID)
    {
        taskTitle.text = "战斗描述";
        LevelAttr levelAttr = DataCenter.Instance.LevelAttrDB[levelID];
        lblTaskDes.gameObject.SetActive(true);
        lblTaskDes.text = levelAttr.levelTrigger;
        targets[0].gameObject.SetActive(false);
        targets[1].gameObject.SetActive(false);
        targets[2].gameObject.SetActive(false);
    }

    /// <summary>
    /// Puts the reward area into text mode. Weapon Master levels keep gold and exp with the fixed
    /// values 100 and 50, and every other type hides them. RefreshRewardInfo switches this back.
    /// </summary>
    public void RefreshStringReward(string des)
    {
        weaponPiece.gameObject.SetActive(false);
        weaponPiece2.gameObject.SetActive(false);
        if (UILevelCommonMgr.Instance.curType == LevelType.Level_Weapon_Master)
        {
            lblGold.transform.parent.gameObject.SetActive(true);
            lblExp.transform.parent.gameObject.SetActive(true);
            lblGold.text = "100";
            lblExp.text = "50";
        }
        else
        {
            lblGold.transform.parent.gameObject.SetActive(false);
            lblExp.transform.parent.gameObject.SetActive(false);
        }
        rewardDes.gameObject.SetActive(true);
        rewardDes.text = des;
    }
}
