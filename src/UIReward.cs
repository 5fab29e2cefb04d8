/*
 * Award popup view driven by UIRewardMgr. Awake locates its parts and calls ShowItems, which
 * either shows the box for 2.5 seconds and then invokes animCallback, or builds the items straight
 * away. After loading, the manager sets the status textures and callbacks and clones the hidden
 * Grid/item template through CreateItem.
 */
using UnityEngine;
using System.Collections;

public class UIReward : UIBase
{
    public GameObject closeUI;
    public UIGrid grid;
    private UITexture item;
    private GameObject box;
    public UITexture txtWaitGet;
    public UITexture txtGet;
    public UITexture txtGot;
    public UILabel lblDes;
    public GameObject Effect;

    public System.Action animCallback;
    public System.Action closeCallback;

    void Awake()
    {
        base.Awake();
        InitComp();
    }

    private void InitComp()
    {
        box = transform.Find("box").gameObject;
        closeUI = transform.Find("btnClose").gameObject;
        UIEventListener.Get(closeUI).onClick = CloseThis;
        grid = transform.Find("Grid").GetComponent<UIGrid>();
        item = transform.Find("Grid/item").GetComponent<UITexture>();
        txtWaitGet = transform.Find("txtWaitGet").GetComponent<UITexture>();
        txtGot = transform.Find("txtGot").GetComponent<UITexture>();
        txtGet = transform.Find("txtGet").GetComponent<UITexture>();
        lblDes = transform.Find("lblDes").GetComponent<UILabel>();
        Effect = transform.Find("effects").gameObject;
        ShowItems();
    }

    private void CloseThis(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        UIRewardMgr.Instance.Close();
        // Clears animCallback so that a WaitAnimEnd still pending will not invoke it.
        animCallback = null;
        if (closeCallback != null)
        {
            closeCallback();
        }
    }

    public void ShowItems()
    {
        if (UIRewardMgr.Instance.needAnim)
        {
            box.SetActive(true);
            Client.StartMonoCoroutine(WaitAnimEnd());
        }
        else
            CreateItems();
    }

    IEnumerator WaitAnimEnd()
    {
        // animCallback is read only after this wait, so an assignment the manager makes after
        // Awake is still seen.
        yield return new WaitForSeconds(2.5f);
        if (animCallback != null)
        {
            animCallback();
        }
        box.SetActive(false);
        CreateItems();
    }

    private void CreateItems()
    {
        // Only the Sign type fills the template itself; the manager adds Level and Honor items
        // through CreateItem.
        if (UIRewardMgr.Instance.curType == UIRewardMgr.AwardType.Sign)
        {
            item.gameObject.SetActive(true);
            UIHelper.SetTexture(item.transform.Find("icon").GetComponent<UITexture>(), UIRewardMgr.Instance.awardItems.rewardPic);
            item.transform.Find("content").GetComponent<UILabel>().text = UIRewardMgr.Instance.awardItems.text;
        }
    }

    public GameObject CreateItem()
    {
        // Clones the template under the grid; callers call grid.Reposition afterwards to lay the
        // clones out.
        GameObject item1 = NGUITools.AddChild(grid.gameObject, item.gameObject);
        item1.gameObject.SetActive(true);
        return item1;
    }
}
