/*
 * Result screen for a treasure run that shows the box count, gold, diamonds, dropped goods and a
 * detail text. It has buttons to exit, play again or open the detail panel. Awake caches child
 * nodes by path and shows the remaining reward count. OnEnable and OnDisable add and remove the
 * click handlers in pairs, so reopening the screen does not register them twice. InitData fills
 * the labels and rebuilds one reward slot per dropped item. Playing again spends one reward count,
 * or, when none is left, asks for confirmation to play without rewards.
 */
using UnityEngine;
using System.Collections.Generic;


public class UITreasureClearance : UIBase
{
    private UILabel lblGold;
    private UILabel lblDiamond;
    private UILabel lblTitle;
    private GameObject btnBackMain;
    private GameObject btnOnce;
    private GameObject btnDetail;

    private Transform caechTr;
    private UIPanel panelDetail;
    private GameObject btnDetailClose;
    private UILabel lblDetail;
    private string tempDetail;
    private UIGrid rewardItemGrid;
    private GameObject rewardItemPrefab;
    private UILabel lblCount;

    void Awake ()
    {
        base.Awake ();
        caechTr = transform;
        // These Find paths must match the prefab hierarchy; a missing node makes the following
        // member access throw NullReferenceException.
        lblTitle = (caechTr.Find ("success/lblTitle")).GetComponent <UILabel> ();
        lblGold = (caechTr.Find ("success/reward/item1/num")).GetComponent <UILabel> ();
        lblDiamond = (caechTr.Find ("success/reward/item2/num")).GetComponent <UILabel> ();
        btnBackMain = (caechTr.Find ("success/btns/exit")).gameObject;
        btnOnce = (caechTr.Find ("success/btns/again")).gameObject;
        btnDetail = (caechTr.Find("success/btnDetail")).gameObject;
        rawardItemGoods.Clear ();

        rewardItemGrid = (caechTr.Find ("success/panelDrop/dropitem")).GetComponent<UIGrid>();
        // The template sits inside the grid itself, and InitData clones it as siblings.
        rewardItemPrefab = (caechTr.Find ("success/panelDrop/dropitem/itemReward")).gameObject;
        panelDetail = (caechTr.Find ("panelDetail")).GetComponent<UIPanel>();
        lblDetail = (caechTr.Find ("panelDetail/LabelScrollView/lblDetail")).GetComponent<UILabel>();
        btnDetailClose =(caechTr.Find("panelDetail/btnClose")).gameObject;
		lblCount = (caechTr.Find ("awardCounts/lblCount")).GetComponent <UILabel> ();
        // The detail panel starts hidden and opens only through btnDetail.
        panelDetail.cachedGameObject.SetActive(false);

		// The count is shown once in Awake; spending counts later does not refresh it here.
		lblCount.text = ConstStringTable.GetNumIntern(ModeArderDataMgr.Instance.GetTreasureCount());
    }

    void OnEnable ()
    {
        UIEventListener.Get (btnOnce).onClick += OnClickAgain;
        UIEventListener.Get (btnBackMain).onClick += OnClickExit;
        UIEventListener.Get(btnDetail).onClick += ShowDetail;
        UIEventListener.Get(btnDetailClose).onClick += HideDetail;
    }

    void OnDisable ()
    {
        UIEventListener.Get (btnOnce).onClick -= OnClickAgain;
        UIEventListener.Get (btnBackMain).onClick -= OnClickExit;
        UIEventListener.Get(btnDetail).onClick -= ShowDetail;
        UIEventListener.Get(btnDetailClose).onClick -= HideDetail;
    }

    void ShowDetail(GameObject go)
    {
        panelDetail.cachedGameObject.SetActive(true);
    }
    void HideDetail(GameObject go)
    {
        panelDetail.cachedGameObject.SetActive(false);
    }

    void OnClickExit (GameObject go)
    {
        // The screen closes before the scene change is requested.
        Close (20f);
        HallSys.Instance.GotoScene (0);
    }
    void OnClickAgain (GameObject go)
    {
        Close (20f);
        // UseTreasureCount(1) reports whether a count could be spent; on true the current level
        // reloads.
        if (ModeArderDataMgr.Instance.UseTreasureCount (1))
        {
            LevelSys.Instance.GotoScene(LevelSys.Instance.GetCurLevelID());
        }
        else
        {
			// Accepting the confirm dialog starts the level without rewards, and closing it acts
			// like the exit button.
			UIBuyConfirmMgr.Instance.OnClickCall = NoAwardGotoBattle;
            UIBuyConfirmMgr.Instance.onCloseCall = OnClickExit;
            UIBuyConfirmMgr.Instance.LoadUI ("今日剩余奖励次数为0，将不再获得任何奖励，是否继续游戏？");
        }
    }
    void NoAwardGotoBattle (GameObject go)
    {
        UIBuyConfirmMgr.Instance.CloseSelf ();
        LevelSys.Instance.GotoScene (LevelSys.Instance.GetCurLevelID ());
    }
    public void InitData (int boxNum, int gold, int diamond, List<GoodsFactory.GoodsStandard> dropGoodsList,string detailStr)
    {
        lblTitle.text = "获得补给箱:" + boxNum;
        lblGold.text = (gold).ToString ();
        lblDiamond.text = (diamond).ToString ();
        for (int j = 0; j < rawardItemGoods.Count; j++)
        {
            NGUITools.Destroy(rawardItemGoods[j].trans.gameObject);
        }
        rawardItemGoods.Clear();
        int count = dropGoodsList.Count;
        for( int i=0;i<count; i++ )
        {
            // Entries whose Number is zero or negative get no slot.
            if (dropGoodsList[i].Number <= 0)
                continue;
            // Each entry clones the template item under the grid. Slots from an earlier InitData
            // call are removed before the new ones are added.
            GameObject go = NGUITools.AddChild(rewardItemGrid.gameObject, rewardItemPrefab);
            RawardItemGood rid = new RawardItemGood();
            rid.trans = go.transform;
            rawardItemGoods.Add(rid);
            rid.txtSpecialReward = rid.trans.Find("Texture").GetComponent<UITexture>();
            rid.lblSpecialReward = rid.trans.Find("Label").GetComponent<UILabel>();
            // The label reads the goods name, then *, then the number, for example name*3.
            rid.lblSpecialReward.text = GoodsFactory.GetGoodsName(dropGoodsList[i]) + "*" + dropGoodsList[i].Number;

            UIHelper.SetTextureReward(rid.txtSpecialReward, GoodsFactory.GetIconName(dropGoodsList[i]));
            go.SetActive(true);
        }
        // repositionNow makes the grid lay out the new slots on its next update.
        rewardItemGrid.repositionNow = true;
        tempDetail = detailStr;
        lblDetail.text = tempDetail;
    }

    List<RawardItemGood> rawardItemGoods = new List<RawardItemGood>();
    /// <summary>
    /// Holds the parts of one cloned reward slot so InitData can fill it and later destroy it.
    /// </summary>
    class RawardItemGood
    {
        public Transform trans;
        public UITexture txtSpecialReward;
        public UILabel lblSpecialReward;
    }
}
