/*
 * Binds the activity window's child widgets by hierarchy path when the object wakes, so the
 * manager can fill the tag list or show the empty-state object instead.
 */
using UnityEngine;

public class UIActive : UIBase {
	public  UITop windowTop;
	public UIScrollView tagScorllView;
	public UIGrid  tagGrid;
	private Transform cacheTr = null;
	public UIActiveTagItem tagPrefab;
	public GameObject noActive = null;
	void Awake()
	{
		base.Awake();
		cacheTr = transform;
		windowTop =  cacheTr.Find("windowTop").GetComponent<UITop>();
		tagScorllView = cacheTr.Find("tagScrollView").GetComponent<UIScrollView>();
		tagGrid = cacheTr.Find("tagScrollView/tagGrid").GetComponent<UIGrid>();
		tagPrefab = cacheTr.Find("tagScrollView/tagGrid/TagItem").GetComponent<UIActiveTagItem>();
		noActive= cacheTr.Find("noActive").gameObject;
	}
}
