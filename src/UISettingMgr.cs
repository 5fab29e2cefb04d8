/*
 * Opens and closes the single settings panel. LoadUI requests the Setting prefab unless one is
 * already open or loading. OnloadSetting keeps the loaded panel and, for every level type other
 * than normal, hides the star-task rows and moves the sensitivity slider into their place. Close
 * shuts the panel and drops the singleton, so the next Instance access builds a fresh manager.
 */
using UnityEngine;

public class UISettingMgr
{
	//UISetting界面单例
	private static UISettingMgr instance;
	//要加载的
	private UISetting uisetting;
	//是否存在
	private bool isExist;

	//单例的标准写法
	public static UISettingMgr Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new UISettingMgr();
			}

			return instance;
		}
	}
	/// <summary>
	/// 加载SetingUI界面
	/// </summary>
	public void LoadUI()
	{
		// Repeated calls while the panel exists or is loading do nothing.
		if (isExist)
		{
			return;
		}

        isExist = true;

		UIManager.Instance.LoadUI("UI/Prefab/Setting", OnloadSetting);
	}
	/// <summary>
	/// 关闭界面的接口
	/// </summary>
	public void Close()
	{
		if(uisetting != null)
		{
			uisetting.Close();

			uisetting = null;
			// Resetting the singleton here means later calls get a new manager whose fields start
			// empty.
			instance = null;
		}
		isExist = false;
	}

    //加载设置
	private void OnloadSetting(UIBase obj)
	{
		uisetting = obj as UISetting;
		LevelType type = LevelSys.Instance.GetLevelType();
		switch (type)
		{
			case LevelType.Level_Endless_Type:
			case LevelType.Level_PVP_Type:
			case LevelType.Level_Treasure_Type:
                case LevelType.Level_Boss_type:
				case LevelType.Level_GunKing_type:
					// Only Level_Normal_Type keeps the task rows visible; other listed types shift
					// the slider to (155, 40, 0).
					uisetting.task.SetActive(false);
					uisetting.slider.localPosition = new Vector3(155, 40, 0);
					break;
		}
	}
}
