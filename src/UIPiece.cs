/*
 * Shows where a material or weapon piece can be obtained and sends the player to that source.
 * SetCurItemData or SetCurGunData fills the header and passes a comma-separated source list to
 * CreateItems, which fills a pool of rows whose GameObject names hold the level ids. A row's
 * button runs TurnLevel, which stores the chosen mode in the levelType field and starts a chain of
 * server requests; the response handlers read levelType back to decide which screen to open. Most
 * successful chains end by loading another screen with a callback that closes this panel together
 * with either the equipment screen or the storage screen.
 */
using UnityEngine;
using System.Collections.Generic;
using rallario;
using Net;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 获得材料界面(现获取方式)
/// </summary>
public class UIPiece : UIBase
{
    //关卡名
    private UILabel itemName;
    //武器名字
    private UILabel weaponName;
    //当前材料数
    private UILabel pieceNumber;
    //武器图片
    private UITexture weaponTxt;
    //关闭按钮
    public UIButton btnClose;
    //滑动容器
    private UIScrollView scrollView;
    //列表
    private UIGrid grid;

    /// <summary>
    /// Template row that CreateItems clones into the grid; the template itself is never added to
    /// itemList.
    /// </summary>
    private GameObject pieceItem;
    //可滑动列表
    private List<GameObject> itemList;

    /// <summary>
    /// Public, but InitComp reassigns it by path, so any value set in the inspector is replaced on
    /// Awake.
    /// </summary>
    public GameObject btnGotoLottery;     //一键抽奖

    public UILabel lotteryName;
    public UILabel lotteryTitle;
    /// <summary>
    /// Mode picked by the last TurnLevel click (2 endless, 4 PVP, 5 treasure, 6 melee, 7 boss, 8
    /// gun king, 9 weapon master, 1 story); OnServerTimeRes and OnQueryMyRankRes branch on it, so
    /// it is set before the request that leads to them is sent.
    /// </summary>
    private int levelType;

    /// <summary>
    /// True when the shown item has special == 1; story rows then show the item's source text, and
    /// the story jump opens without a level id. SetCurGunData leaves it unchanged.
    /// </summary>
    private bool needUniqueOp;

    void Awake()
    {
        base.Awake();
        // Every child is resolved by a fixed path, so a renamed prefab node makes Find return null
        // and the GetComponent call throw.
        InitComp();
    }

    void InitComp()
    {
        itemName = transform.Find("title/Label2").GetComponent<UILabel>();
        weaponName = transform.Find("title/Label").GetComponent<UILabel>();
        weaponTxt = transform.Find("weapon_icon").GetComponent<UITexture>();
        pieceNumber = transform.Find("count").GetComponent<UILabel>();
        scrollView = transform.Find("scroll").GetComponent<UIScrollView>();
        grid = transform.Find("scroll/grid").GetComponent<UIGrid>();
        pieceItem = transform.Find("scroll/grid/item").gameObject;

        // The public close and lottery fields are overwritten here, just like btnGotoLottery.
        btnClose = transform.Find("btn_close").GetComponent<UIButton>();
        btnGotoLottery = transform.Find("scroll/grid/Lottery/btn_goto").gameObject;
        lotteryName = transform.Find("scroll/grid/Lottery/difficulty").GetComponent<UILabel>();
        lotteryTitle = transform.Find("scroll/grid/Lottery/title").GetComponent<UILabel>();

        // The close button only deactivates the panel; it does not run PieceMgr.OnTurnCall or
        // close the surrounding screens.
        UIHelper.AddClickCallbackSelf(btnClose.transform, CloseUI);
        UIHelper.AddClickCallbackSelf(btnGotoLottery.transform, GotoLottery);

        // Rows are pooled here across CreateItems calls and are only hidden, never destroyed, by
        // this class.
        itemList = new List<GameObject>();
    }

    //关卡模块
    void CloseUI(GameObject go)
    {
        gameObject.SetActive(false);
    }
    //点击关闭storage和Piece放回调
    void CloseStorageAndPiece()
    {
        // The pending turn callback runs at most once per assignment because it is cleared right
        // after it is invoked.
        if (PieceMgr.OnTurnCall != null)
        {
            PieceMgr.OnTurnCall();
            PieceMgr.OnTurnCall = null;
        }
        // Used when the header is not the 【材料】 marker, and unconditionally by the activity centre,
        // lottery, weapon master and gun king paths.
        StorageMgr.Instance.CloseSelf();
        PieceMgr.Instance.Close();
    }

    /// <summary>
    /// Same one-shot callback handling as CloseStorageAndPiece, but it closes the equipment screen;
    /// picked when itemName shows 【材料】, which in this class only SetCurItemData writes.
    /// </summary>
    public void CloseEquipAndPiece()
    {
        if (PieceMgr.OnTurnCall != null)
        {
            PieceMgr.OnTurnCall();
            PieceMgr.OnTurnCall = null;
        }
        EquipMentMgr.Instance.CloseSelf();
        PieceMgr.Instance.Close();
    }

    //跳转抽奖活动
    void GotoLottery(GameObject go)
    {
        // The reply arrives in ReceivePVPActive, whose active_type 10 branch opens the gamble
        // screen.
        CSGetActiveInfoReq req = new CSGetActiveInfoReq();
        req.active_type = 10;
        HttpHelper.HH.SendMsg(CSCmdType.CS_GET_ACTIVEINFO_REQ, req,true);
    }



    /// <summary>
    /// 按道具数据设置面板显示
    /// </summary>
    /// <param name="item"></param>
    public void SetCurItemData(Items item) 
    {
        weaponName.text = item.name;
        // This fixed text is later compared in TurnLevel and the close actions to choose between
        // the equipment and the storage close paths.
        itemName.text = "【材料】";
        pieceNumber.text = ItemMgr.Instance.GetItemNum(item.id).ToString();
        UIHelper.SetTexture(weaponTxt, item.pic, true);
        // The special flag is copied into needUniqueOp before the rows are built, because
        // CreateItems reads it.
        if (item.special == 1)
        {
            needUniqueOp = true;
        }
        else
        {
            needUniqueOp = false;
        }
        string[] weapons;
        // item.get holds level ids or the 666 entry, separated by commas; for example "101,666"
        // gives two rows. An empty list still calls CreateItems, so rows from an earlier item are
        // hidden.
        if (item!=null && !string.IsNullOrEmpty(item.get))
        {
            weapons = item.get.Split(',');
            CreateItems(weapons, item);
        }
        else
        {
            CreateItems(new string[] { },null);
        }

    }

    /// <summary>
    /// 按枪数据设置面板显示
    /// </summary>
    /// <param name="gun"></param>
    public void SetCurGunData(GunData gun)
    {
        // With a null gun the header labels and the image keep whatever the previous call set;
        // only the list is cleared.
        if (gun!=null)
        {
            weaponName.text = gun.WeaponConfig.weaponName;
            // The count is for the GoodsID of the first cost entry parsed from weaponPieces, so
            // that list must have at least one entry.
            pieceNumber.text = ItemMgr.Instance.GetItemNum((int)GoodsFactory.GetCostGoods(gun.WeaponConfig.weaponPieces)[0].GoodsID).ToString();
            UIHelper.SetTexture(weaponTxt, gun.WeaponConfig.weaponPic, 400, 200);
        }
      
        // The source list is read from the item record whose key is the weapon id.
        Items item = gun != null ? DataCenter.Instance.ItemsDB[gun.WeaponID] : null;
        string[] weapons;
        if (item != null && !string.IsNullOrEmpty(item.get))
        {
            weapons = item.get.Split(',');
            CreateItems(weapons, item);
        }
        else
        {
            CreateItems(new string[] { },null);
        }

    }

    /// <summary>
    /// 创建对应的关卡列表
    /// </summary>
    /// <param name="levelArray"></param>
    void CreateItems(string[] levelArray, Items _items)
    {
        // Only grows the pool: with 3 sources and 1 pooled row, 2 clones are added; with 1 source
        // and 3 rows, difNumber is -2 and the loop is skipped.
        int difNumber = levelArray.Length - itemList.Count;
        GameObject obj;
        for (int i = 0; i < difNumber; i++)
        {
            obj = NGUITools.AddChild(grid.gameObject, pieceItem);
            itemList.Add(obj);
            // The click is hooked once, when the row is created; reused rows keep it, and
            // TurnLevel reads the level id back from the row's name.
            UIHelper.AddClickCallbackSelf(obj.transform.Find("btn_goto"), TurnLevel);
        }

        // These locals hide the levelType field and are not reset per row, so a level type outside
        // the listed ones keeps the previous row's label, or the empty string on the first row.
        string levelType = string.Empty;
        string levelName = string.Empty;
        for (int i = 0; i < levelArray.Length; i++)
        {
            itemList[i].SetActive(true);
            // The 666 entry is not looked up in LevelAttrDB; it gets fixed activity-centre text,
            // and TurnLevel sends it to the activity centre request.
            if (string.Equals(levelArray[i], "666"))
            {
                levelType = "【活动中心】";
                levelName = "累计充值活动可获取";
            }
            else
            {
                // Any other entry must parse as an int and exist in LevelAttrDB; a malformed id
                // throws while the list is being built.
                LevelAttr level = DataCenter.Instance.LevelAttrDB[int.Parse(levelArray[i])];
                if (level.levelType == 1)
                {
                    levelType = "【剧情模式】";
                }
                else if (level.levelType == 2 || level.levelType == 7)
                {
                    levelType = "【挑战模式】";
                }
                else if (level.levelType == 4 || level.levelType == 6)
                {
                    levelType = "【竞技模式】";
                }
                else if (level.levelType == 5 || level.levelType == 9)
                {
                    levelType = "【休闲模式】";
                }
                // For special items a story row shows the item's source text instead of the level
                // name; without an item record it falls back to GetLevelName.
                if (needUniqueOp)
                {
                    if (level.levelType == 1 && _items!=null)
                    {
                        //如果是关卡 获取来源显示关卡名
                        levelName = _items.source;
                    }
                    else
                    {
                        levelName = GetLevelName(level);
                    }
                }
                else
                {
                    levelName = GetLevelName(level);
                }
             
            }
            // The row name carries the id string that TurnLevel parses when the row's button is
            // clicked.
            itemList[i].name = levelArray[i];
            itemList[i].transform.Find("difficulty").GetComponent<UILabel>().text = levelType;
            itemList[i].transform.Find("title").GetComponent<UILabel>().text = levelName;
        }

        // Rows beyond the current list are hidden rather than removed, so the pool keeps its
        // largest size.
        for (int i = levelArray.Length; i < itemList.Count; i++)
        {
            itemList[i].SetActive(false);
        }
        // The grid is re-laid out after rows change visibility, and the scroll view is reset so
        // the list starts at the top.
        grid.Reposition();
        scrollView.ResetPosition();
    }

    /// <summary>
    /// 关卡跳转
    /// </summary>
    /// <param name="go"></param>
    void TurnLevel(GameObject go)
    {
        // go is the btn_goto child, so its parent is the row whose name CreateItems set to the
        // level id.
        int levelID = int.Parse(go.transform.parent.name);
        if (levelID == 666)
        {
            //打开活动中心界面
            HttpHelper.HH.SendMsg(CSCmdType.CS_GET_ACTIVE_CENTER_REQ, new CSGetActiveCenterReq() { action_type = 2},true);
        }
        else
        {
            LevelAttr level = DataCenter.Instance.LevelAttrDB[levelID];
            LevelType type = (LevelType)level.levelType;
            switch (type)
            {
                // Field and guard levels are listed but do nothing when clicked.
                case LevelType.Level_Field_Type:
                    break;
                case LevelType.Level_Normal_Type:
                    //剧情 -点击关卡对应界面打开后的回调
                    levelType = 1;
                    // Item mode closes equipment and this panel once the story screen is done; gun
                    // mode closes storage instead.
                    if (itemName.text.Equals("【材料】"))
                    {
                        // Special items open the story screen without a level id, while other
                        // items jump to the clicked level.
                        if (needUniqueOp)
                        {
                            UIStoryLevelMgr.Instance.LoadUI(CloseEquipAndPiece);
                        }
                        else
                        {
                            UIStoryLevelMgr.Instance.LoadUI(CloseEquipAndPiece,levelID);
                        }
                    }
                    else
                    {
                        UIStoryLevelMgr.Instance.LoadUI(CloseStorageAndPiece, levelID);
                    }
                    
                    break;
                case LevelType.Level_Endless_Type:
                    //无尽挑战
                    levelType = 2;//标记跳转类型
                    // levelType is set before the unlock check, so a locked mode still records the
                    // last click; the true argument is passed through to IsModeUnLock.
                    if (LevelTypeMgr.IsModeUnLock(LevelType.Level_Endless_Type, true))
                    {
                        // New users get a random-name request whose reply opens the rename popup;
                        // the mode navigation does not continue on that path.
                        if (UserMgr.Instance.IsNewUser())
                        {
                            HttpHelper.HH.SendMsg(CSCmdType.CS_RAND_NAME_REQ, new CSRandNameReq() { Sex = 1 }, true);      //男1 女0
                        }
                        else
                        {
                            // Endless continues through OnServerTimeRes, then OnNetJudge(2) and
                            // OnQueryRankRes, which opens the endless screen.
                            RequestServerTime();
                        }
                    }
                    break;
                case LevelType.Level_Guard_Type:
                    break;
                case LevelType.Level_PVP_Type:
                    //打开挑战匹配界面 竞技场模式
                    levelType = 4;
                    if (LevelTypeMgr.IsModeUnLock(LevelType.Level_PVP_Type, true))
                    {
                        if (UserMgr.Instance.IsNewUser())
                        {
                            HttpHelper.HH.SendMsg(CSCmdType.CS_RAND_NAME_REQ, new CSRandNameReq() { Sex = 1 }, true);      //男1 女0
                        }
                        else
                        {
                            // PVP continues through ReceivePVPActive, RequestMyPVPRank and
                            // OnQueryMyRankRes, which requests ranks 1 to 100 for levelType 4.
                            RequestPVPActive();
                        }
                    }
                    break;
                case LevelType.Level_Treasure_Type:
                    levelType = 5;
                    if (LevelTypeMgr.IsModeUnLock(LevelType.Level_Treasure_Type, true))
                    {
                        if (itemName.text.Equals("【材料】"))
                        {
                            // Treasure opens directly, with the close action chosen by the header
                            // marker.
                            UIArderMgr.Instance.LoadUI(CloseEquipAndPiece, UIArderMgr.UIArderType.Treasure);
                        }
                        else
                        {
                            UIArderMgr.Instance.LoadUI(CloseStorageAndPiece, UIArderMgr.UIArderType.Treasure);
                        }
                    }
                    break;
                case LevelType.Level_Melee_type:
                    //打开挑战匹配界面 乱斗模式
                    levelType = 6;
                    if (LevelTypeMgr.IsModeUnLock(LevelType.Level_Melee_type, true))
                    {
                        if (UserMgr.Instance.IsNewUser())
                        {
                            HttpHelper.HH.SendMsg(CSCmdType.CS_RAND_NAME_REQ, new CSRandNameReq() { Sex = 1 }, true);      //男1 女0
                        }
                        else
                        {
                            // Melee shares the PVP request chain; OnQueryMyRankRes then asks for
                            // scuffle box data because levelType is 6.
                            RequestPVPActive();
                        }
                    }
                    break;
                
                case LevelType.Level_Boss_type:
                    levelType = 7;
                    if (LevelTypeMgr.IsModeUnLock(LevelType.Level_Boss_type, true))
                    {
                        if (UserMgr.Instance.IsNewUser())
                        {
                            HttpHelper.HH.SendMsg(CSCmdType.CS_RAND_NAME_REQ, new CSRandNameReq() { Sex = 1 }, true);      //男1 女0
                        }
                        else
                        {
                            // Boss continues through OnServerTimeRes, whose case 7 opens the boss
                            // challenge screen.
                            RequestServerTime();
                        }
                    }
                    break;
                case LevelType.Level_GunKing_type:
                    levelType = 8;
                    // Gun king checks for a new user before the unlock check, which runs inside
                    // GotoGunKingMode.
                    if (UserMgr.Instance.IsNewUser())
                    {
                        HttpHelper.HH.SendMsg(CSCmdType.CS_RAND_NAME_REQ, new CSRandNameReq() { Sex = 1 }, true);      //男1 女0
                    }
                    else
                    {
                        GotoGunKingMode();
                    }
                    break;
                case LevelType.Level_Weapon_Master:
                    levelType = 9;
                    if (LevelTypeMgr.IsModeUnLock(LevelType.Level_Weapon_Master, true))
                    {
                        // Weapon master opens without a server request and always closes the
                        // storage screen.
                        MatchDataMgr.Instance.SetMatchType(MatchDataMgr.MatchType.Master);
                        UIPVPMgr.Instance.LoadUI(CloseStorageAndPiece, UIPVPMgr.UIPVPType.Master);
                    }
                    break;
                default:
                    break;
            }
        }
    }

  

    #region 竞技跳转

    //请求排位
    void RequestPVPActive()
    {
        CSGetActiveInfoReq req = new CSGetActiveInfoReq();
        // active_type 2 makes ReceivePVPActive store the PVP info and request the player's own
        // rank.
        req.active_type = 2;
        HttpHelper.HH.SendMsg(CSCmdType.CS_GET_ACTIVEINFO_REQ, req, true);
    }

    #endregion

    void OnEnable()
    {
        // These four listeners stay active only while the panel is enabled; replies that arrive
        // while it is disabled are not handled here.
        HttpHelper.HH.AddListener(CSCmdType.CS_RAND_NAME_RES, OnRandNameCallBack);
        HttpHelper.HH.AddListener(CSCmdType.CS_GET_ACTIVEINFO_RES, ReceivePVPActive);
        HttpHelper.HH.AddListener(CSCmdType.CS_QUERY_MYRANK_RES, OnQueryMyRankRes);
        HttpHelper.HH.AddListener(CSCmdType.CS_GET_ACTIVE_CENTER_RES, OnTurnActive);
    }

    void OnDisable()
    {
        HttpHelper.HH.RemoveListener(CSCmdType.CS_RAND_NAME_RES, OnRandNameCallBack);
        HttpHelper.HH.RemoveListener(CSCmdType.CS_GET_ACTIVEINFO_RES, ReceivePVPActive);
        HttpHelper.HH.RemoveListener(CSCmdType.CS_QUERY_MYRANK_RES, OnQueryMyRankRes);
        HttpHelper.HH.RemoveListener(CSCmdType.CS_GET_ACTIVE_CENTER_RES, OnTurnActive);
    }

    //跳转活动中心
    void OnTurnActive(Message msg)
    {
        if (msg!=null)
        {
            CSGetActiveCenterRes res = msg.Body<CSGetActiveCenterRes>();
            if (res!= null)
            {
                if (res.RetCode == 0)
                {
                    OperateCenter.Instance.SetActiveCenter(res, msg.Head.timestamp);
                    UIActiveMgr.Instance.LoadUI(CloseStorageAndPiece);
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                }
            }
            
        }
    }


    //获取服务器时间
    void RequestServerTime()
    {
        // One-shot pattern: the listener is added just before the request and removed inside
        // OnServerTimeRes, so each click registers it again.
        HttpHelper.HH.AddListener(CSCmdType.GET_SERVER_TIME_RES, OnServerTimeRes);
        HttpHelper.HH.SendMsg(CSCmdType.GET_SERVER_TIME_REQ, new GetServerTimeReq(), true);
    }

    void OnServerTimeRes(Message msg)
    {
        if (msg != null)
        {
            GetServerTimeRes res = msg.Body<GetServerTimeRes>();
            if (res != null && res.RetCode == 0)
            {
                // The server timestamp becomes an eight-digit yyyyMMdd integer used as the data
                // date.
                string updateTime =
                   UnGfx.ConvertIntDateTime(res.cur_timestamp_ins).ToString("yyyyMMdd");
                int updateDate = int.Parse(updateTime);
                // Only endless (2) and boss (7) come here; any other levelType value gets no
                // action.
                switch (levelType)
                {
                    case 2:
                        //挑战关卡
                        ModeChallengeDataMgr.Instance.SetData(updateDate);
                        OnNetJudge(2);
                        break;

                    case 7:
                        // The close action is chosen by the header marker at the moment the boss
                        // screen closes, not at the moment of the click.
                        System.Action action = () =>
                        {
                            if (itemName.text.Equals("【材料】"))
                            {
                                CloseEquipAndPiece();
                            }
                            else
                            {
                                CloseStorageAndPiece();
                            }

                        };
                        //boss挑战
                        UIChallengeModeSelectMgr.Instance.SetData(updateDate);
                        UIBossChallengeMgr.Instance.LoadUI(action);
                        break;

                }
            }
            else if (res != null)
            {
                TipMgr.Instance.SetNetTipInfo(res.RetCode);
            }
        }
        // The listener is removed even for a null or failed reply, so the next RequestServerTime
        // starts clean.
        HttpHelper.HH.RemoveListener(CSCmdType.GET_SERVER_TIME_RES, OnServerTimeRes);
    }

    //请求排名
    void OnNetJudge(int type)
    {
        HttpHelper.HH.AddListener(CSCmdType.CS_QUERY_RANK_RES, OnQueryRankRes);
        CSQueryRankReq req = new CSQueryRankReq();
        req.rank_type = type;
        req.start = 1;
        // rank_type 1 asks for ranks 1 to 100; any other type, such as 2 from the endless path,
        // asks for ranks 1 to 6.
        req.end = type == 1 ? 100 : 6;

        HttpHelper.HH.SendMsg(CSCmdType.CS_QUERY_RANK_REQ, req, true);
    }

    //请求排名回调
    void OnQueryRankRes(Message msg)
    {
        if (msg != null)
        {
            System.Action action = () =>
            {
                if (itemName.text.Equals("【材料】"))
                {
                    CloseEquipAndPiece();
                }
                else
                {
                    CloseStorageAndPiece();
                }

            };
            // A reply with a non-zero RetCode shows no tip here; it only removes the listener.
            CSQueryRankRes res = msg.Body<CSQueryRankRes>();
            if (res != null)
            {
                if (res.RetCode == 0)
                {
                    //根据rank_type判断界面
                    if (res.rank_type == 1)
                    {
                        MatchDataMgr.Instance.ServerTime = msg.Head.timestamp;
                        MatchDataMgr.Instance.SetNetBoard(res);
                        MatchDataMgr.Instance.SetMatchType(MatchDataMgr.MatchType.PVP);
                        UIPVPMgr.Instance.LoadUI(action, UIPVPMgr.UIPVPType.PVP);
                    }
                    else
                    {
                        EndlessMgr.Instance.LoadUI(action, res);
                    }
                }
            }
           
        }
        // Removed on every reply, so one OnNetJudge call handles one response.
        HttpHelper.HH.RemoveListener(CSCmdType.CS_QUERY_RANK_RES, OnQueryRankRes);
    }

    //接收竞技活动信息
    void ReceivePVPActive(Message msg)
    {
        if (msg!=null)
        {
            CSGetActiveInfoRes res = msg.Body<CSGetActiveInfoRes>();
            if (res != null)
            {
                if (res.RetCode == 0)
                {
                    // Type 2 continues the PVP and melee chain; type 10 comes from GotoLottery.
                    // Other types are ignored.
                    switch (res.active_type)
                    {
                        case 2:
                            HallSys.Instance.SetPVPActiveInfo(res.pvp_rank_info);
                            RequestMyPVPRank();
                            break;
                        case 10://转转乐活动
                            UIGambleMgr.Instance.LoadUI(CloseStorageAndPiece, msg, 2);
                            break;
                    }
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                }
            }
           
        }
    }

    //请求排位或pvp的自己数据
    void RequestMyPVPRank()
    {
        CSQueryMyRankReq req = new CSQueryMyRankReq();
        // Both rank types 1 and 3 are requested in one message, and the reply is stored in
        // MatchDataMgr.
        req.rank_type.Add(1);
        req.rank_type.Add(3);
        HttpHelper.HH.SendMsg(CSCmdType.CS_QUERY_MYRANK_REQ, req, true);
    }

    //请求关卡的用户数据
    void OnQueryMyRankRes(Message msg)
    {
        if (msg != null)
        {
            CSQueryMyRankRes res = msg.Body<CSQueryMyRankRes>();
            if (res != null && res.RetCode == 0)
            {
                MatchDataMgr.Instance.SetNetData(res.my_rank_info);
                // levelType chooses the next step: 4 requests the PVP board, 6 requests scuffle
                // box data, and any other value stops after storing the data.
                if (levelType == 4)
                {
                    OnNetJudge(1);
                }
                else if (levelType == 6)
                {
                    // Another one-shot listener, removed at the end of OnQueryScuffleBoxRes.
                    HttpHelper.HH.AddListener(CSCmdType.CS_QUERY_SCUFFLE_BOX_RES, OnQueryScuffleBoxRes);
                    CSQueryScuffleBoxReq req = new CSQueryScuffleBoxReq();
                    HttpHelper.HH.SendMsg(CSCmdType.CS_QUERY_SCUFFLE_BOX_REQ, req, true);

                }
            }
            else
            {
                if (res != null)
                {
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                }
            }
        }
    }

    //接收乱斗数据
    void OnQueryScuffleBoxRes(Message msg)
    {
        if (msg != null)
        {
            System.Action action = () =>
            {
                if (itemName.text.Equals("【材料】"))
                {
                    CloseEquipAndPiece();
                }
                else
                {
                    CloseStorageAndPiece();
                }

            };
            CSQueryScuffleBoxRes res = msg.Body<CSQueryScuffleBoxRes>();
            if (res != null)
            {
                if (res.RetCode == 0)
                {
                    MatchDataMgr.Instance.SetMatchType(MatchDataMgr.MatchType.Melee);
                    MatchDataMgr.Instance.SetNetScuffleBox(res);
                    UIPVPMgr.Instance.LoadUI(action, UIPVPMgr.UIPVPType.Melee);
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                }
            }
        }
        // Removed for every reply, including failures and a null message.
        HttpHelper.HH.RemoveListener(CSCmdType.CS_QUERY_SCUFFLE_BOX_RES, OnQueryScuffleBoxRes);
    }

    void OnRandNameCallBack(Message msg)
    {
        if (msg != null)
        {
            CSRandNameRes res = msg.Body<CSRandNameRes>();
            if (res != null && res.RetCode == 0)
            {
                // Pops the rename window with the suggested name; this does not resume the mode
                // the user clicked.
                POPMgr.POPWindow(POPMgr.POPTYPE.ChangeName, new string[] { res.Name });
            }
        }
    }

    string GetLevelName(LevelAttr level)
    {
        // Text for each levelType: story rows use the level's own name, and unknown types return
        // an empty string.
        switch (level.levelType)
        {
            case 1:
                //剧情
                return level.name;

            case 7:
                return "Boss挑战";
            case 2:
                return "无尽挑战";

            case 4:
                return "排位模式";

            case 6:
                return "乱斗模式";

            case 5:
                return "寻宝模式";

            case 9:
                return "武器大师任务奖励";

            case 8:
                return "枪王争霸";
            default:
                return string.Empty;
        }
    }

    void GotoGunKingMode()
    {
        if (LevelTypeMgr.IsModeUnLock(LevelType.Level_GunKing_type, true))
        {
            // This SendMsg overload takes the reply callback directly, so no listener is added or
            // removed for this request.
            HttpHelper.HH.SendMsg(CSCmdType.CS_DOUBLETAP_QUERY_REQ, new CSDoubletapQueryReq(), OnQueryEnRoleRes, false, 5);
        }
    }

    void OnQueryEnRoleRes(Message msg)
    {
        if (msg != null)
        {
            CSDoubletapQueryRes res = msg.Body<CSDoubletapQueryRes>();
            if (res != null)
            {
                if (res.RetCode == 0)
                {
                    // An enrolled player goes straight to the record request; otherwise any
                    // pending reward from the last entry is granted and shown.
                    if (res.is_enrol)
                    {
                        GetRecord();
                    }
                    else if (res.reward != null)
                    {
                        // The reward path counts a gun king mission and records statistics from
                        // win_num and enrol_way before building the goods list.
                        TaskMgr.Instance.AddMissionTypeDate(GameVarType.MainGunKing, 1);
                        DataStatistics.StatistcsGunking((int)res.win_num, res.enrol_way);
                        List<GoodsFactory.GoodsStandard> items = new List<GoodsFactory.GoodsStandard>();
                        //金币
                        if (res.reward.gold_num > 0)
                        {
                            GoodsFactory.GoodsStandard item = new GoodsFactory.GoodsStandard();
                            item.GoodsType = GoodsFactory.Types.TFire_Gold;
                            item.GoodsID = 1;
                            // Gold and diamond are added only when positive, with GoodsID 1 and 2;
                            // for example gold 0 and diamond 50 give a single diamond entry.
                            item.Number = (ObscuredInt)res.reward.gold_num;
                            items.Add(item);
                        }
                        //钻石
                        if (res.reward.diamond_num > 0)
                        {
                            GoodsFactory.GoodsStandard item = new GoodsFactory.GoodsStandard();
                            item.GoodsType = GoodsFactory.Types.TFire_Diamond;
                            item.GoodsID = 2;
                            item.Number = (ObscuredInt)res.reward.diamond_num;
                            items.Add(item);
                        }
                        // Drop ids of zero or less are skipped; each other id must exist in
                        // DropConfigDB and adds one item from DropMgr.GetDropGoods.
                        for (int i = 0; i < res.reward.drop_id_list.Count; i++)
                        {
                            if (res.reward.drop_id_list[i] > 0)
                            {
                                DropConfig drop = DataCenter.Instance.DropConfigDB[res.reward.drop_id_list[i]];
                                items.Add(DropMgr.GetDropGoods(drop));
                            }
                        }

                        //显示
                        GoodsFactory.AddGoods(items);
                        // Goods are added to the inventory before the reward window is shown.
                        UIRewardMgr.Instance.LoadUIByReward(items.ToArray(), null, true, "上次参赛奖励", UIRewardMgr.ShowState.Get);
                    }
                    else
                    {
                        // A player with enrol_num 0 gets the free entry window, otherwise the paid
                        // one; both call GetRecord after enrolment.
                        if (res.enrol_num == 0)
                        {
                            UIEnrollMgr.Instance.LoadUI(UIEnrollMgr.ShowType.Free, GetRecord);
                        }
                        else
                        {
                            UIEnrollMgr.Instance.LoadUI(UIEnrollMgr.ShowType.RmbAndDiamond, GetRecord);
                        }
                    }
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                }
            }
        }
    }

    void GetRecord()
    {
        // The reply goes straight to OnGetRecordRes through the callback argument.
        HttpHelper.HH.SendMsg(CSCmdType.CS_GET_DOUBLETAP_RECORD_REQ, new CSGetDoubletapRecordReq(), OnGetRecordRes, false, 5);
    }

    void OnGetRecordRes(Message msg)
    {
        if (msg != null)
        {
            CSGetDoubletapRecordRes res = msg.Body<CSGetDoubletapRecordRes>();
            if (res != null)
            {
                if (res.RetCode == 0)
                {
                    MatchDataMgr.Instance.SetNetData(res);
                    MatchDataMgr.Instance.SetMatchType(MatchDataMgr.MatchType.GunKing);
                    // On success the gun king screen opens with CloseStorageAndPiece as its close
                    // action.
                    UIPVPMgr.Instance.LoadUI(CloseStorageAndPiece, UIPVPMgr.UIPVPType.GunKing);
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                }
            }
        }
        // Runs for every reply, including failures, so the storage screen and this panel close
        // right after the gun king screen is requested, and a pending OnTurnCall runs now.
        CloseStorageAndPiece();

    }
}
