/*
 * Shows one day of a seven-day sign-in reward row. Awake caches child widgets by name. SetData
 * fills the day label, icon and count text from a SignIn row and renames the object to the day
 * number. SetBtnState shows exactly one of the got, can-get and can't-get overlays.
 */
using UnityEngine;
using rallario;

public class SignAwardItem: MonoBehaviour {

    UITexture itemIcon;
    UILabel itemDay;
    UILabel itemNum;

    GameObject sprGot;
    /// <summary>
    /// Public, but Awake overwrites it with the canGet child.
    /// </summary>
    public GameObject sprCanGet;
    GameObject sprCantGet;

    GameObject goldFrame;

    private void Awake()
    {
        itemIcon = transform.Find("icon").GetComponent<UITexture>();
        itemDay = transform.Find("day").GetComponent<UILabel>();
        itemNum = transform.Find("num").GetComponent<UILabel>();
        sprGot = transform.Find("got").gameObject;
        sprCanGet = transform.Find("canGet").gameObject;
        sprCantGet = transform.Find("cantGet").gameObject;

        goldFrame = transform.Find("breathe").gameObject;
    }

    public void SetData(SignIn data)
    {
        int day = data.rewardDay;
        // Days 3, 6 and 7 get a 200 by 100 icon and the gold frame. Day 2 gets the frame plus a
        // pulsing icon, and days 1, 4 and 5 use the default icon size. Any other day leaves the
        // label and icon unchanged.
        switch(day)
        {
            case 1:
                itemDay.text = "第一天";
                UIHelper.SetTexture(itemIcon, data.rewardPic);
                break;
            case 2:
                itemDay.text = "第二天";
                UIHelper.SetTexture(itemIcon, data.rewardPic);
                goldFrame.SetActive(true);
                //特效
                TweenScale.Begin(itemIcon.gameObject, 1f, Vector3.one * 1.5f);
                itemIcon.GetComponent<TweenScale>().style = UITweener.Style.PingPong;
                itemIcon.GetComponent<TweenScale>().from = Vector3.one * 0.5f;
                break;
            case 3:
                itemDay.text = "第三天";
                UIHelper.SetTexture(itemIcon, data.rewardPic, 200, 100);
                goldFrame.SetActive(true);
                break;
            case 4:
                itemDay.text = "第四天";
                UIHelper.SetTexture(itemIcon, data.rewardPic);
                break;
            case 5:
                itemDay.text = "第五天";
                UIHelper.SetTexture(itemIcon, data.rewardPic);
                break;
            case 6:
                itemDay.text = "第六天";
                UIHelper.SetTexture(itemIcon, data.rewardPic, 200, 100);
                goldFrame.SetActive(true);
                break;
            case 7:
                itemDay.text = "第七天";
                UIHelper.SetTexture(itemIcon, data.rewardPic, 200, 100);
                goldFrame.SetActive(true);
                break;
            default:
                break;
        }
        itemNum.text = data.text;
        day = data.rewardDay;
        gameObject.name = day.ToString();
    }

    /// <summary>
    /// 设置按钮状态
    /// <para>1-已领取状态</para>
    /// <para>2-可领取状态</para>
    /// <para>3-不可领取状态</para>
    /// <para>4-已领取状态并重设底图</para>
    /// </summary>
    /// <param name="state">按钮状态</param>
    public void SetBtnState(int state)
    {
        // States 2 and 4 also switch this tile's own texture, and no state switches it back.
        // Numbers outside 1 to 4 change nothing.
        switch(state)
        {
            case 1:
                sprGot.SetActive(true);
                sprCanGet.SetActive(false);
                sprCantGet.SetActive(false);
                break;
            case 2:
                sprGot.SetActive(false);
                sprCanGet.SetActive(true);
                sprCantGet.SetActive(false);
                UIHelper.SetTexture(GetComponent<UITexture>(), "UI/Texture/dikuang5", false);
                break;
            case 3:
                sprGot.SetActive(false);
                sprCanGet.SetActive(false);
                sprCantGet.SetActive(true);
                break;
            case 4:
                sprGot.SetActive(true);
                sprCanGet.SetActive(false);
                sprCantGet.SetActive(false);
                UIHelper.SetTexture(GetComponent<UITexture>(), "UI/Texture/dikuang5", false);
                break;
        }
    }

}
