/*
 * A debug panel whose buttons flip the GM unlock flags, broadcast a level win, overwrite stored
 * records and currencies, grant goods and force PVP results. Awake wires all the buttons. A single
 * text field, edt_score, feeds every button that needs a number or a goods spec, and each handler
 * reads it at click time. The panel registers itself as the static Instance inside Awake, so
 * Instance is null until the panel's object has woken.
 */
using UnityEngine;

public class UIDebug : UIBase
{
    static private UIDebug inst = null;

    private GameObject objContainer;

    private GameObject objScore;
    private GameObject objTopLeft;

    private UIInput edtScore;

    private GameObject objText;
    private UILabel lblText;

    public static UIDebug Instance
    {
        get
        {
            return inst;
        }
    }

    protected void Awake()
    {
        // InitComp runs first because the click handlers registered next use the objects it
        // caches.
        InitComp();
        RegisterEvents();
    }

    public void Show()
    {
        // This only re-shows the outer topleft root that OnClickExit hides. The inner container
        // keeps whatever open or closed state it had.
        if (!objTopLeft.activeSelf)
        {
            objTopLeft.SetActive(true);
        }
    }

    private void InitComp()
    {
        inst = this;

        objContainer = UIHelper.Child(transform, "topleft/Container").gameObject;

        objScore = UIHelper.Child(transform, "topleft/Edit").gameObject;
        edtScore = UIHelper.SubComponentGet<UIInput>(objScore.transform, "edt_score");

        objTopLeft = UIHelper.Child(transform, "topleft").gameObject;

        objText = UIHelper.Child(transform, "topleft/Text").gameObject;
        lblText = UIHelper.SubComponentGet<UILabel>(objText.transform, "lblDebug");
    }

    private void UnInit()
    {


    }

    private void RegisterEvents()
    {
        UIHelper.AddClickCallback(transform, "topleft/btn_debug", OnClickDebug);
        UIHelper.AddClickCallback(transform, "topleft/Container/btn_unlockallmode", OnClickUnlockAllMode);
        UIHelper.AddClickCallback(transform, "topleft/Container/btn_unlockalllevel", OnClickUnlockAllLevel);
        UIHelper.AddClickCallback(transform, "topleft/Container/btn_levelsucc", OnClickLevelSucc);
        UIHelper.AddClickCallback(transform, "topleft/Container/btn_editscore", OnClickEditScore);
        UIHelper.AddClickCallback(transform, "topleft/Container/btn_endlesswave", OnClickEndlessWave);
        UIHelper.AddClickCallback(transform, "topleft/Container/btn_pvpscore", OnClickPVPScore);
        UIHelper.AddClickCallback(transform, "topleft/Container/btn_editscore", OnClickEditScore);
        UIHelper.AddClickCallback(transform, "topleft/Container/btn_pvphonor", OnClickModHonor);
        UIHelper.AddClickCallback(transform, "topleft/Container/btn_cleargold", OnClickClearGold);
        UIHelper.AddClickCallback(transform, "topleft/Container/btn_cleardiamond", OnClickClearDiamond);
        UIHelper.AddClickCallback(transform, "topleft/Container/btn_maxlevel", OnClickMaxLevel);
        UIHelper.AddClickCallback(transform, "topleft/Container/btn_exit", OnClickExit);
        UIHelper.AddClickCallback(transform, "topleft/Container/btn_add", OnClickAdd);
        UIHelper.AddClickCallback(transform, "topleft/Container/btn_pvpsucc", OnClickPVPSuccess);
        UIHelper.AddClickCallback(transform, "topleft/Container/btn_pvpfail", OnClickPVPFailed);
    }

    private void OnClickDebug(GameObject go)
    {
        // objScore copies the container's new state, so the input field shows exactly when the
        // button list does. objText is flipped on its own, so it matches the container only if
        // both start with the same active state.
        objContainer.SetActive(!objContainer.activeSelf);
        objScore.SetActive(objContainer.activeSelf);

        objText.SetActive(!objText.activeSelf);

        // The label is rewritten on every toggle, including the one that hides it.
        lblText.text = string.Format("UID:{0}\n服务器地址:{1}", UserMgr.Instance.GetUID(), Net.HttpConfig.URL);
    }

    private void OnClickUnlockAllMode(GameObject go)
    {
        GM.Instance.SetUnlockAllMode(true);
    }

    private void OnClickUnlockAllLevel(GameObject go)
    {
        GM.Instance.SetUnlockAllLevel(true);
    }

    private void OnClickLevelSucc(GameObject go)
    {
        // This broadcasts the victory message with the current level type and level ID, the same
        // arguments a real win would carry.
        Messenger.Broadcast<LevelType, int>("MSG_BATTLE_VICTORY", LevelSys.Instance.GetLevelType(), LevelSys.Instance.GetCurLevelID());
    }

    private void OnClickEditScore(GameObject go)
    {
        string strScore = edtScore.label.text;
        int score = 0;
        // Empty or non-numeric text fails TryParse and the click does nothing. Otherwise the
        // number is stored as a string and saved at once.
        if (int.TryParse(strScore, out score))
        {
            StorageModel maxScore = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_Max_Score);
            maxScore.SaveValue = score.ToString();
            maxScore.Save();
        }
    }

    private void OnClickEndlessWave(GameObject go)
    {
        // This reads the same field as the score button, so one typed number serves whichever
        // button is pressed.
        string strWave = edtScore.label.text;
        int wave = 0;
        if (int.TryParse(strWave, out wave))
        {
            StorageModel maxWave = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_Enter_Wave);
            maxWave.SaveValue = wave.ToString();
            maxWave.Save();
        }
    }

    private void OnClickPVPScore(GameObject go)
    {

    }

    private void OnClickExit(GameObject go)
    {
        objTopLeft.SetActive(false);
    }

    private void OnClickClearDiamond(GameObject go)
    {
        // The spend amount is the whole current balance read from the same manager.
        CurrencyMgr.Instance.UseDiamond(CurrencyMgr.Instance.Diamond);
    }

    private void OnClickClearGold(GameObject go)
    {
        CurrencyMgr.Instance.UseGold(CurrencyMgr.Instance.Gold);
    }

    private void OnClickModHonor(GameObject go)
    {
        string strScore = edtScore.label.text;
        int score = 0;
        if (int.TryParse(strScore, out score))
        {

        }
    }

    private void OnClickMaxLevel(GameObject go)
    {
        // The amount is computed before ReachMaxLevel changes the level. For example, a max of 30
        // and a current level of 10 grants 19 of item 4001. The level then jumps to the maximum
        // and the new level is broadcast.
        ItemMgr.Instance.AddItem(4001, (int)ExpLevelMgr.MaxHeroLevel - ExpLevelMgr.Instance.GetLevel() - 1);

        ExpLevelMgr.Instance.ReachMaxLevel();

        Messenger.Broadcast<int>("MSG_UPDATA_LEVEL", (int)ExpLevelMgr.MaxHeroLevel);
    }

    private void OnClickAdd(GameObject go)
    {
        // The text is split on spaces. Token 0 is ignored, and tokens 1 to 3 are the goods type,
        // ID and count, e.g. "x 3 1001 5" adds 5 of ID 1001 with type 3. With fewer than four
        // tokens, indexing throws IndexOutOfRangeException. A non-number throws FormatException.
        // Both happen before anything is added.
        string[] addInfos = edtScore.value.Split(new char[] { ' ' });
        GoodsFactory.AddGoods(new GoodsFactory.GoodsStandard()
        {
            GoodsType = (GoodsFactory.Types)int.Parse(addInfos[1]),
            GoodsID = int.Parse(addInfos[2]),
            Number = int.Parse(addInfos[3]),
        });
    }

    private void OnClickPVPSuccess(GameObject go)
    {
        // This acts only during an active PVP level. The && checks short-circuit, so a null
        // LevelSys.Instance is never dereferenced.
        if(LevelSys.Instance!=null && LevelSys.Instance.IsActive() && LevelSys.Instance.GetLevelType()==LevelType.Level_PVP_Type)
        {
            PVPBattleComp pvpMode = LevelSys.Instance.GetPlayMode().GetComponent<PVPBattleComp>(ModeComponentType.COMP_PVPBATTLE);
            pvpMode.GM_PVP_WIN();
        }
    }

    private void OnClickPVPFailed(GameObject go)
    {
        // This uses the same guard as the win button, then forces a defeat through the PVP
        // component.
        if (LevelSys.Instance != null && LevelSys.Instance.IsActive() && LevelSys.Instance.GetLevelType() == LevelType.Level_PVP_Type)
        {
            PVPBattleComp pvpMode = LevelSys.Instance.GetPlayMode().GetComponent<PVPBattleComp>(ModeComponentType.COMP_PVPBATTLE);
            pvpMode.GM_PVP_DEFEAT();
        }
    }
}
