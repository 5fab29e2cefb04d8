/*
 * Achievement panel that finds its close button and task list on wake and builds task rows by
 * cloning a template row inside the grid.
 */
using UnityEngine;

public class UIAchievement : UIBase {

	public UIButton btnClose;
	
	public GameObject taskItemPrafab;
	public UIGrid taskGrid;
	public UIScrollView svTask;

	void Awake()
	{
		base.Awake ();
    	
		btnClose = transform.Find ("btnClose").GetComponent<UIButton> ();
        
        taskItemPrafab = transform.Find("TaskScroll/Grids/TaskItem").gameObject;
        taskGrid = transform.Find ("TaskScroll/Grids").GetComponent<UIGrid> ();
        svTask = transform.Find("TaskScroll").GetComponent<UIScrollView>();
	}

    public UIAchievementItem CreateAchieveTaskItem()
	{
		GameObject obj = NGUITools.AddChild(taskGrid.gameObject, taskItemPrafab);
		// Clones are switched on, so the template itself may stay inactive; the returned row stays
		// blank until its RefresUI is called.
		obj.SetActive(true);
        UIAchievementItem tItem = obj.GetComponent<UIAchievementItem>();
        return tItem;
	}
}
