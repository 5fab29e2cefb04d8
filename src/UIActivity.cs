/*
 * Binds an activity window's parts by hierarchy path when it wakes. These are a left grid with an
 * entry template; a right panel with a task-row template, grid and scroll view; title, time and
 * description labels; and close and join buttons.
 */
using UnityEngine;

public class UIActivity : UIBase {
	public UIActiveItem activeItemPrefab;
	public UIGrid leftGrid;
	public GameObject rightContent;
	public UIActiveTaskItem activeTaskItemPrefab;
	public UIGrid rightGrid;
	public  UIScrollView rightScrollView;
	public UILabel lblTitle;
	public  UILabel lblTime;
	public UILabel lblDes;
	public GameObject btnClose;
	public  GameObject btnPartIn;
	private Transform caechTr = null;
	void Awake()
	{
		base.Awake();
		caechTr = transform;
		// Any missing path makes Find return null, so Awake throws on the GetComponent call that
		// follows.
		leftGrid = caechTr.Find("leftContent/ScrollView/grid").GetComponent<UIGrid>();
		activeItemPrefab = caechTr.Find("leftContent/ScrollView/grid/ActiveItem").GetComponent<UIActiveItem>();
		activeTaskItemPrefab = caechTr.Find("rightContent/ScrollView/Grid/ActiveTaskItem").GetComponent<UIActiveTaskItem>();
		rightGrid =  caechTr.Find("rightContent/ScrollView/Grid").GetComponent<UIGrid>();
		rightScrollView = caechTr.Find("rightContent/ScrollView").GetComponent<UIScrollView>();
		rightContent = caechTr.Find("rightContent").gameObject;
		lblTitle = caechTr.Find("rightContent/lblTitle").GetComponent<UILabel>();
		lblTime = caechTr.Find("rightContent/lblTime").GetComponent<UILabel>();
		lblDes = caechTr.Find("rightContent/lblDes").GetComponent<UILabel>();
		btnClose = caechTr.Find("btnClose").gameObject;
		btnPartIn = caechTr.Find("rightContent/btnPartIn").gameObject;
	}
}
