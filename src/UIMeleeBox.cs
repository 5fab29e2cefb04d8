/*
 * Treasure-box cell on the instance detail panel: it holds a reward description label, a claimed
 * marker and an ID, and exposes its own GameObject as btnSelf so an owner can attach click
 * handlers.
 */
using UnityEngine;
/// <summary>
/// 宝箱脚本
/// </summary>
public class UIMeleeBox : MonoBehaviour 
{
    public GameObject btnSelf;
    public int ID;
    public GameObject effect;//开宝箱时特效
    private Transform cacheTr;
    private UILabel lblDes;
    private UISprite sprGot; //领取标志

    void Awake()
    {
        cacheTr = transform;
        btnSelf = gameObject;
        lblDes = cacheTr.Find("lblDes").GetComponent<UILabel>();
        sprGot = cacheTr.Find("sprGot").GetComponent<UISprite>();
    }

    //设置奖励描述
    public void SetDes(string str)
    {
        lblDes.text = str;
    }
    //设置领取标志
    public void EnableSpr(bool state)
    {
        sprGot.gameObject.SetActive(state);
    }
}
