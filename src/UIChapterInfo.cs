/*
 * Caches the chapter name label, the description label and the chapter texture from named children
 * in Awake. SetLevelInfo writes the given name and description into the two labels.
 */
using UnityEngine;

public class UIChapterInfo : MonoBehaviour
{
    public UILabel lblChapter;
    public UILabel lblDescritpion;
    public UITexture txtChapter;

    void Awake()
    {
        lblChapter = transform.Find("lblChapter").GetComponent<UILabel>();
        lblDescritpion = transform.Find("lblDescription").GetComponent<UILabel>();
        txtChapter = transform.Find("txtChapter").GetComponent<UITexture>();
    }

    public void SetLevelInfo(string levelName, string des, string iconName)
    {
        lblChapter.text = levelName;
        lblDescritpion.text = des;
    }
}
