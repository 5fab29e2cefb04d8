/*
 * Singleton for the pieces panel, opened either for a gun or for an item; both LoadUI overloads
 * share one panel and one loaded flag. The item path also hooks the close button to a one-shot
 * callback and sets up a row whose button opens UIShopMgr. When a panel is held, Close unhooks the
 * close button, closes the panel and drops the instance.
 */
using UnityEngine;
using System;

public class PieceMgr
{
    static private PieceMgr instance;
    public static Action OnTurnCall;

    public static PieceMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PieceMgr();
            }
            return instance;
        }
    }
    private UIPiece piece;
    private GunData curGun;
    private Items curItem;
    private bool isExist;
    private Action closeCall;

    public void LoadUI(GunData gun)
    {
        curGun = gun;
        if (isExist)
        {
            piece.gameObject.SetActive(true);
            piece.SetCurGunData(gun);
        }
        else
        {
            isExist = true;
            UIManager.Instance.LoadUI("UI/Prefab/Pieces", LoadPiece);
        }
    }
    private void LoadPiece(UIBase obj)
    {
        piece = obj as UIPiece;
        piece.SetCurGunData(curGun);
    }
    /// <summary>
    /// Only this overload stores a close callback; with a null onClose, a click on close has
    /// nothing to run.
    /// </summary>
    public void LoadUI(Items item, Action onClose = null)
    {
        closeCall = onClose;
        curItem = item;
        if (isExist)
        {
            piece.gameObject.SetActive(true);
            piece.SetCurItemData(item);
        }
        else
        {
            isExist = true;
            UIManager.Instance.LoadUI("UI/Prefab/Pieces", LoadPieceItem);
        }
    }
    private void LoadPieceItem(UIBase obj)
    {
        piece = obj as UIPiece;
        piece.SetCurItemData(curItem);
        // Added with += on each fresh load; Close removes it with -= before dropping the panel.
        UIEventListener.Get(piece.btnClose.gameObject).onClick += OnClickClose;
        // Items of type 4 hide the whole shop row; other types show it with fixed shop text.
        if (curItem.type == 4)
        {
            piece.btnGotoLottery.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            piece.btnGotoLottery.transform.parent.gameObject.SetActive(true);
            piece.lotteryName.text = "【商店】";
            piece.lotteryTitle.text = "前往商城购买";
        }
        // Assigned with =, replacing any earlier click handler on that button.
        UIEventListener.Get(piece.btnGotoLottery).onClick = GotoShop;
    }

    private void GotoShop(GameObject go)
    {
        UIShopMgr.Instance.LoadUI(piece.CloseEquipAndPiece);
    }

    public void Close()
    {
        if (piece != null)
        {
            UIEventListener.Get(piece.btnClose.gameObject).onClick -= OnClickClose;
            piece.Close(20f);
            piece = null;
            instance = null;
        }
        isExist = false;
    }

    private void OnClickClose(GameObject go)
    {
        // Cleared after running, so each stored callback fires at most once.
        if (closeCall != null)
        {
            closeCall();
            closeCall = null;
        }
    }
}
