/*
 * Shows one collectable item's owned count and icon, with a button that opens the piece view for
 * that item.
 */
using UnityEngine;

public class UICollectItem : MonoBehaviour {
    public GameObject cacheGo;
    private Transform cacheTr;
    private UITexture txtIcon;
    public GameObject btnGet;
    private UILabel lblNum;
    void Awake()
    {
        cacheGo = gameObject;
        cacheTr = transform;
        txtIcon = cacheTr.Find("txtIcon").GetComponent<UITexture>();
        lblNum = cacheTr.Find("lblNum").GetComponent<UILabel>();
        btnGet = cacheTr.Find("btnGet").gameObject;
    }

    public void RefershUI(int itemID)
    {
        Items item = DataCenter.Instance.ItemsDB[itemID];
        lblNum.text = ItemMgr.Instance.GetItemNum(itemID).ToString();
        UIHelper.SetTexture(txtIcon, item.pic, false);
        // Assigned with = so each refresh replaces the previous handler; the lambda captures the
        // item from this refresh.
        UIEventListener.Get(btnGet).onClick = (go) =>
        {
            PieceMgr.Instance.LoadUI(item, ClosePiece);
        };
    }

    void ClosePiece()
    {
        PieceMgr.Instance.Close();
    }
}
