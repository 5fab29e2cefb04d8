using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战斗界面管理：GameAppInstaller 进入关卡后 Init、LoadUI 加载战斗界面 Battle，界面好了把主角交给它并
/// 广播 MSG_BATTLEUI_INITED。玩法组件通过这里显示、隐藏、关闭战斗界面和取界面上的控件；界面还没加载时
/// 设的显示状态和无尽波次先记下，加载后再用上。
/// </summary>
public class BattleMgr
{
    private static BattleMgr m_Ins;

    public static BattleMgr Ins
    {
        get
        {
            if (m_Ins == null)
            {
                m_Ins = new BattleMgr();
            }
            return m_Ins;
        }
    }

    public UIBattle uiBattle;

    /// <summary>
    /// 有出场特写的敌人：敌人ID -> 特写配置
    /// </summary>
    public Dictionary<int, EnemyCloseup> BranchDic;

    /// <summary>
    /// Set when loading is requested, not when it finishes, so a second LoadUI while loading is
    /// ignored.
    /// </summary>
    private bool isExist;
    /// <summary>
    /// Kept so that a Show made before the interface arrives still applies on load.
    /// </summary>
    private bool isShow = true;
    /// <summary>
    /// The endless wave and count are kept so they can be shown once the interface has loaded.
    /// </summary>
    private int endlessWave;
    private int endlessNumber;

    public void Init()
    {
        // 上一场留下的界面
        Close();
        // Only the display state is reset here; the endless wave and count keep their last values.
        isShow = true;
        BranchDic = new Dictionary<int, EnemyCloseup>();
        List<EnemyCloseup> closeups = DataCenter.Instance.EnemyCloseupDB.GetAllList();
        for (int i = 0; i < closeups.Count; i++)
        {
            // A duplicate id overwrites the earlier row.
            BranchDic[closeups[i].id] = closeups[i];
        }
    }

    public void LoadUI()
    {
        if (isExist)
        {
            return;
        }
        isExist = true;
        UIManager.Instance.LoadUI("UI/Prefab/Battle", OnLoadBattle);
    }

    private void OnLoadBattle(UIBase ui)
    {
        uiBattle = ui as UIBattle;
        // The hero must already exist when the interface finishes loading.
        uiBattle.SetBlackBoard(LevelSys.Instance.GetHero().BlackBoard);
        uiBattle.Show(isShow);
        if (LevelSys.Instance.GetLevelType() == LevelType.Level_Endless_Type)
        {
            SetEndlessWave(endlessWave);
            SetEndlessNumber(endlessNumber);
        }
        // Broadcast last, so listeners find the hero and the stored state already applied.
        Messenger.Broadcast("MSG_BATTLEUI_INITED");
    }

    public void Show(bool bShow)
    {
        isShow = bShow;
        if (uiBattle != null)
        {
            uiBattle.Show(bShow);
        }
    }

    public void Close()
    {
        if (uiBattle != null)
        {
            uiBattle.Close(20);
            uiBattle = null;
        }
        isExist = false;
    }

    /// <summary>
    /// 场上的Boss，没有时为空
    /// </summary>
    public Agent GetBoss()
    {
        List<Agent> list = LevelSys.Instance.GetAllAliveNPC();
        for (int i = 0; i < list.Count; i++)
        {
            RoleAttr attr = list[i].BlackBoard.ModelData;
            // Returns the first boss found, in the order GetAllAliveNPC gives.
            if (attr != null && attr.EAttr != null && attr.EAttr.boss == (int)EnemyBossType.BOSS)
            {
                return list[i];
            }
        }
        return null;
    }

    public AgentBlackBoard GetNowBlackActor()
    {
        return uiBattle != null ? uiBattle.m_BlackBoard : null;
    }

    /// <summary>
    /// This and the following accessors read uiBattle without a null check, so they need the
    /// interface loaded, for example after MSG_BATTLEUI_INITED.
    /// </summary>
    public UILabel GetCountTimeLabel()
    {
        return uiBattle.timeCount.GetComponent<UILabel>();
    }

    /// <summary>
    /// 护送和无尽最后几秒的大号倒数
    /// </summary>
    public UILabel GetDenfendCount()
    {
        return UIHelper.SubComponentGet<UILabel>(uiBattle.transform, "DefendEffect/count");
    }

    /// <summary>
    /// 机关倒计时面板（子节点 title、time）
    /// </summary>
    public GameObject GetCountDown()
    {
        return UIHelper.Child(uiBattle.transform, "NormalEffect/countdown").gameObject;
    }

    /// <summary>
    /// 机关读条（UISlider，子节点 name）
    /// </summary>
    public GameObject GetReadline()
    {
        return uiBattle.loadingBar.gameObject;
    }

    /// <summary>
    /// NPC 提示框（子节点 lbl_des）
    /// </summary>
    public GameObject GetNPCTip()
    {
        return UIHelper.Child(uiBattle.transform, "NormalEffect/npc_tip").gameObject;
    }

    /// <summary>
    /// PVP类玩法用自己的面板，收起剧情的任务、目标和计时
    /// </summary>
    public void ShowPVPPanel()
    {
        uiBattle.taskGo.SetActive(false);
        uiBattle.lblLevelTarget.gameObject.SetActive(false);
        uiBattle.timeCount.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// 主角死亡时收起操作面板，复活后再显示
    /// </summary>
    public void ProccessPVPReborn(bool isReborn)
    {
        uiBattle.ShowInputPanel(isReborn);
    }

    /// <summary>
    /// 胜负已分，收起操作面板等胜负图标
    /// </summary>
    public void WinAndDefeatIconShowProccess()
    {
        uiBattle.ShowInputPanel(false);
    }

    public void AddItemToWeaponList(GunData data)
    {
        uiBattle.AddItemToWeaponList(data);
    }

    public void ChangeWeaponShow(int weaponID)
    {
        uiBattle.Weapon_Selection.SetCurWeaponShow(weaponID);
    }

    #region 无尽
    public void SetEndlessWave(int wave)
    {
        endlessWave = wave;
        if (uiBattle != null)
        {
            uiBattle.endlessWave.text = wave.ToString();
        }
    }

    /// <summary>
    /// 本波的怪物数，只改数字不弹出
    /// </summary>
    public void SetEndlessNumber(int number)
    {
        // Stored even when the interface is not loaded yet, so it can be applied on load.
        endlessNumber = number;
        if (uiBattle != null)
        {
            uiBattle.endlessEnemyHint.text = number.ToString();
        }
    }

    /// <summary>
    /// 本波剩下的怪物数
    /// </summary>
    public void ShowEndlessCount(int number)
    {
        // Not stored: a count sent before the interface loads is dropped.
        if (uiBattle != null)
        {
            uiBattle.endlessEnemyHint.text = number.ToString();
            uiBattle.endlessEnemyHint.transform.parent.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 新一波开始的提示
    /// </summary>
    public void ShowWaveHint(int wave)
    {
        SetEndlessWave(wave);
        if (uiBattle != null)
        {
            uiBattle.EndlessHint.GetComponentInChildren<UILabel>(true).text = wave.ToString();
            // Switched off and on again so the hint shows anew even while it is still visible.
            uiBattle.EndlessHint.SetActive(false);
            uiBattle.EndlessHint.SetActive(true);
        }
    }
    #endregion
}
