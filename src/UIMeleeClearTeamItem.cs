/*
 * One team member row on the instance settlement panel, with nickname, level, kill and rank labels
 * plus own-player and MVP markers. Awake finds children by name, so the prefab must contain
 * sprOwn, sprMVP and the four labels. Text is passed in already formatted. The two markers are
 * toggled by activating their GameObjects rather than enabling the sprites, and HideItem resets
 * all six widgets.
 */
using UnityEngine;
/// <summary>
/// 团队副本结算队伍物品
/// </summary>
public class UIMeleeClearTeamItem : MonoBehaviour {
    private Transform cacheTr;
    private UISprite sprOwn;
    private UISprite sprMVP;
    private UILabel lblNickname;
    private UILabel lblLevel;
    private UILabel lblKillInfo;
    private UILabel lblRank;

    void Awake()
    {
        cacheTr = transform;

        sprOwn = cacheTr.Find("sprOwn").GetComponent<UISprite>();
        sprMVP= cacheTr.Find("sprMVP").GetComponent<UISprite>();
        lblNickname = cacheTr.Find("lblNickname").GetComponent<UILabel>();
        lblLevel = cacheTr.Find("lblLevel").GetComponent<UILabel>();
        lblKillInfo = cacheTr.Find("lblKillInfo").GetComponent<UILabel>();
        lblRank = cacheTr.Find("lblRank").GetComponent<UILabel>();
    }
    /// <summary>
    /// 更新信息
    /// </summary>
    /// <param name="nickName">昵称</param>
    /// <param name="level">等级</param>
    /// <param name="killInfo">杀死数</param>
    /// <param name="rank">排行</param>
    public void UpdateItem(string nickName, string level, string killInfo, string rank)
    {
        lblNickname.text = nickName;
        lblLevel.text = level;
        lblKillInfo.text = killInfo;
        lblRank.text = rank;
    }

    /// <summary>
    /// 是否为本人
    /// </summary>
    /// <param name="state">是否显示</param>
    public void SetOwn(bool state)
    {
        sprOwn.gameObject.SetActive(state);
    }
    /// <summary>
    /// 是否为mvp
    /// </summary>
    /// <param name="mvp">是否显示</param>
    public void SetMVP(bool mvp)
    {
        sprMVP.gameObject.SetActive(mvp);
    }

    //隐藏
    public void HideItem()
    {
        sprOwn.gameObject.SetActive(false);
        sprMVP.gameObject.SetActive(false);
        lblNickname.text = string.Empty;
        lblLevel.text = string.Empty;
        lblKillInfo.text = string.Empty;
        lblRank.text = string.Empty;
    }

}
