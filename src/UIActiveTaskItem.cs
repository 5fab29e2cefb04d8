/*
 * Shows one activity task row. UpdateItem records progress, stock and state, then refreshes the
 * labels and buttons. The can-get button reports the row through GetCallBack. GetAwadItem hands
 * out reward slots from a pool that starts with the template child, and ResetListIndex rewinds the
 * pool before slots are requested again.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIActiveTaskItem : MonoBehaviour
{
	public delegate void ClickGetDelegate(UIActiveTaskItem item);
	public UILabel lblTitle;
	public UILabel lblNum;
	public UILabel lblTotalNum;
	public UILabel lblCondition;
	public UITexture txtIcon;
	private Transform caechTr;
	public UIGrid grid;
	public UIAwardItem awardItemPrefab;
	public GameObject btnCanGet;
	public GameObject btnFinish;
	public GameObject btnNoGet;
	public Transform btnoverdue;
	public ClickGetDelegate GetCallBack;
	private List<UIAwardItem> awardItemList;
	/// <summary>
	/// Number of slots handed out since the last reset; slot n lives at awardItemList[n-1].
	/// </summary>
	private int awardItemIndex;
	public int activeType;
	public int activeID;
	public int taskID;
	public int collectItemID;
	public int packageID;
	public int packageType;
	public int curNum;
	public int curNeedNum;
	public int curResidueNum;
	public int curTotalNum;
	void Awake ()
	{
		caechTr = transform;
		lblTitle = caechTr.Find("lblTitle").GetComponent<UILabel>();
		lblNum = caechTr.Find("lblNum").GetComponent<UILabel>();
		lblTotalNum = caechTr.Find("lblTotalNum").GetComponent<UILabel>();
		lblCondition = caechTr.Find("lblCondition").GetComponent<UILabel>();
		txtIcon = caechTr.Find("txtIcon").GetComponent<UITexture>();
		grid = caechTr.Find("Grid").GetComponent<UIGrid>();
		awardItemPrefab = caechTr.Find("Grid/AwardItem").GetComponent<UIAwardItem> ();
		btnCanGet = caechTr.Find("btnCanGet").gameObject;
		btnFinish = caechTr.Find("btnFinish").gameObject;
		btnNoGet = caechTr.Find("btnNoGet").gameObject;
		btnoverdue = caechTr.Find("btnOverdue");
		UIEventListener.Get (btnCanGet).onClick += GetAward;
		awardItemList = new List<UIAwardItem> ();
		awardItemList.Add (awardItemPrefab);
		awardItemIndex = 0;
	}
	void OnDestroy()
	{
		UIEventListener.Get (btnCanGet).onClick -= GetAward;
	}
	void GetAward(GameObject go)
	{
		if (GetCallBack != null)
		{
			GetCallBack (this);
		}
	}
	public void UpdateItem(int num,int needNum,int residueNum,int totalNum,int missionState)
	{
		curNum = num;
		curNeedNum = needNum;
		curResidueNum = residueNum;
		curTotalNum = totalNum;
		// Progress is red until the count reaches the need; for example, 3 of 5 shows a red (3/5).
		lblNum.color = curNum < curNeedNum? Color.red:Color.green;
		lblNum.text = string.Format("({0}/{1})", curNum, curNeedNum);
		// A total of zero or below shows fixed text instead of a remaining/total fraction.
		if (curTotalNum <= 0)
		{
			lblTotalNum.text ="充足";
		}
		else
		{
			lblTotalNum.text = string.Format("({0}/{1})",curResidueNum, curTotalNum);
		}
		SetState(missionState);
	}

	public void SetCurNum(int num)
	{
		curNum = num;
		lblNum.text = string.Format("({0}/{1})", curNum, curNeedNum);
	}

	public void SetResidueNum(int residueNum)
	{
		curResidueNum = residueNum;
		lblTotalNum.text = string.Format("({0}/{1})", curResidueNum, curTotalNum);
	}

	public void SetState(int state)
	{
		// Each button needs its own state value, and the first two also check progress, so state 1
		// with too little progress shows neither.
		btnNoGet.SetActive(curNum < curNeedNum && state == 0);
		btnCanGet.SetActive(curNum >= curNeedNum && state == 1);
		btnFinish.SetActive(state == 2);
		// The overdue button is optional; Find returns null when it is absent, and the check skips
		// it.
		if(btnoverdue)
			btnoverdue.gameObject.SetActive(state ==3);
	}

	public UIAwardItem GetAwadItem()
	{
		awardItemIndex++;
		// Past the pool end, a new clone is made, shown and pooled. Otherwise the slot at index-1
		// is shown and every later pooled slot is hidden.
		if(awardItemIndex > awardItemList.Count)
		{
			GameObject obj = NGUITools.AddChild (grid.gameObject, awardItemPrefab.gameObject);
			var item = obj.GetComponent<UIAwardItem>();
			item.gameObject.SetActive(true);
			awardItemList.Add(item);
			return item;
		}
		// For example, after a reset with three pooled slots, the first call shows slot 0 and
		// hides 1 and 2; the second call shows slot 1 and hides 2.
		for (int i = awardItemIndex; i < awardItemList.Count; i++)
		{
			awardItemList[i].gameObject.SetActive(false);
		}
		awardItemList[awardItemIndex - 1].gameObject.SetActive(true);
		return awardItemList[awardItemIndex - 1];
	}

	public void ResetListIndex()
	{
		awardItemIndex = 0;
	}

	
}
