/*
 * Holds the level picker screen's widgets, each found by its path in Awake, and SetMapTexture
 * swaps the map preview that UIArderMgr updates for each chosen map.
 */
using UnityEngine;

public class UIArderLevel : UIBase
{
    public UITop top;
    public UIToggle btnRandom;
    public UIToggle btnGround;
    public UIToggle btnSwimming;
    public UITexture txtMapIcon;
    public UILabel lblMapName;
    public UILabel lblCount;
    public GameObject btnRankingList;

    private Transform cacheTrans;

    void Awake()
    {
        base.Awake();
        cacheTrans = transform;
        // Each lookup expects the child at this exact path in the prefab; a renamed or moved child
        // makes Find return null and the GetComponent call throw.
        top = cacheTrans.Find("Top").GetComponent<UITop>();
        btnRandom = cacheTrans.Find("LeftContent/Grid/btnRandom").GetComponent<UIToggle>();
        btnGround = cacheTrans.Find("LeftContent/Grid/btnGround").GetComponent<UIToggle>();
        btnSwimming = cacheTrans.Find("LeftContent/Grid/btnSwimming").GetComponent<UIToggle>();
        txtMapIcon = cacheTrans.Find("CenterContent/txtMapIcon").GetComponent<UITexture>();
        lblMapName = cacheTrans.Find("CenterContent/lblMapName").GetComponent<UILabel>();
        lblCount = cacheTrans.Find("CenterContent/lblCount").GetComponent<UILabel>();
        btnRankingList = cacheTrans.Find("CenterContent/btnRankingList").gameObject;
    }

    //贴图
    public void SetMapTexture(string icon)
    {
        UIHelper.SetTexture(txtMapIcon, icon, false);
    }
}
