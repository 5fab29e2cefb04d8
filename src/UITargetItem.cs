/*
 * Caches a star sprite and a description label from child objects named Sprite and Label on Awake;
 * SetStar shows the star only when the target is finished and sets the text.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UITargetItem : MonoBehaviour
{
    public UISprite sprStar;
    public UILabel lblTargetDes;

    void Awake()
    {
        sprStar = transform.Find("Sprite").GetComponent<UISprite>();
        lblTargetDes = transform.Find("Label").GetComponent<UILabel>();
    }

    public void SetStar(bool finish, string des)
    {
        sprStar.gameObject.SetActive(finish);
        lblTargetDes.text = des;
    }
}
