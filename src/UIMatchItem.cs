/*
 * Shows one player slot on the matching screen: name, level, class label, portrait texture, and a
 * rank grade icon with its name. Awake binds the six widgets by child name, and callers then fill
 * them separately through UpdateItem, UpdateIcon and UpdateGrade, so a slot can show its text
 * before its portrait or grade is set.
 */
using UnityEngine;

public class UIMatchItem : MonoBehaviour {

    private UILabel lblName;//名字
    private UILabel lblLevel; //等级
    private UITexture txtIcon;//头像
    private UILabel lblCharacter; //职业
    private UILabel lblGrade;
    private UITexture txtGrade;

    private void Awake()
    {
        lblName = transform.Find("lbl_name").GetComponent<UILabel>();
        lblLevel = transform.Find("lbl_level").GetComponent<UILabel>();
        txtIcon = transform.Find("txtIcon").GetComponent<UITexture>();
        lblGrade = transform.Find("lblGrade").GetComponent<UILabel>();
        lblCharacter = transform.Find("lblCharacter").GetComponent<UILabel>();
        txtGrade = transform.Find("txtGrade").GetComponent<UITexture>();
    }

    /// <summary>
    /// 更新信息
    /// </summary>
    /// <param name="name">名字</param>
    /// <param name="level">等级</param>
    /// <param name="characterName">职业</param>
    public void UpdateItem(string name, string level, string characterName)
    {
        lblName.text = name; //名字
        lblLevel.text = level;  //等级
        lblCharacter.text = characterName; //职业
    }

    /// <summary>
    /// 更新头像
    /// </summary>
    public void UpdateIcon(string name)
    {
        UIHelper.SetTexture(txtIcon, name, false);
    }

    /// <summary>
    /// Passing empty strings, as UIMatching.ClearMatchInfo does, blanks the grade label and hands
    /// an empty texture name to UIHelper.SetTexture.
    /// </summary>
    public void UpdateGrade(string txtName, string gradeName)
    {
        UIHelper.SetTexture(txtGrade, txtName, false);
        lblGrade.text = gradeName;
    }
}
