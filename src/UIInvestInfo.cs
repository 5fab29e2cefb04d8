/*
 * The investment window view. Awake binds the public fields to child objects by fixed paths, and
 * ActiveInvestMode then fills them. RefreshRecords pools record rows cloned from a template under
 * the grid, writing one line per record about diamonds invested and returned, hiding spare rows
 * and repositioning the grid.
 */
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

public class UIInvestInfo : UIBase
{
    public UILabel lblTime;
    public GameObject btnRule;
    public GameObject btnGo;
    public UILabel lblCurCost;
    public UILabel lblCurGetHighest;
    public UILabel lblCurCostMoney;
    public UILabel lblCurNeedMoney;
    public UILabel lblDiamond;
    public UIGrid grid;
    public GameObject leftObj;
    public GameObject leftFinish;
    GameObject recordItem;
    List<GameObject> goodList = new List<GameObject>();

    void Awake()
    {
        base.Awake();

        leftObj = transform.Find("leftTxt").gameObject;
        leftFinish = transform.Find("Texture").gameObject;
        lblTime = transform.Find("lblTime").GetComponent<UILabel>();
        btnRule = transform.Find("btnRule").gameObject;
        btnGo = transform.Find("leftTxt/btnGo").gameObject;
        lblCurCost = transform.Find("leftTxt/lblNeed").GetComponent<UILabel>();
        lblCurGetHighest = transform.Find("leftTxt/lblDiamond").GetComponent<UILabel>();
        lblCurCostMoney = transform.Find("leftTxt/lblMoneyCur").GetComponent<UILabel>();
        lblCurNeedMoney = transform.Find("leftTxt/lblMoneyAll").GetComponent<UILabel>();
        lblDiamond = transform.Find("leftTxt/lblLeft").GetComponent<UILabel>();
        grid = transform.Find("right/scrollView/Grid").GetComponent<UIGrid>();
        // The template row stays a child of the grid and is only cloned here.
        recordItem = transform.Find("right/scrollView/Grid/item").gameObject;
    }

    /// <summary>
    /// Rows are never destroyed, only added or hidden. Example: with 5 pooled rows and 3 records,
    /// rows 0 to 2 are filled and rows 3 and 4 hidden; 6 records add one row first.
    /// </summary>
    internal void RefreshRecords(List<StorageInvestRecordData> list)
    {
        for (int i = goodList.Count; i < list.Count; i++)
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, recordItem.gameObject);
            goodList.Add(go);
        }

        for (int i = 0; i < list.Count; i++)
        {
            goodList[i].SetActive(true);
            // Text is taken from the first UILabel found in the row's children.
            goodList[i].GetComponentInChildren<UILabel>().text = string.Format("投资{0}钻石获得{1}钻石", list[i].MoneyCost, list[i].MoneyGet);
        }

        for (int i = list.Count; i < goodList.Count; i++)
        {
            goodList[i].SetActive(false);
        }
        grid.Reposition();
    }
}
