/*
 * Purchase confirmation dialog. Awake binds three buttons found under Container. Yes runs the
 * callback given to setYes, and no or close both play the click sound and close the dialog through
 * BuyMgr.
 */
using UnityEngine;

public class UIBuy : UIBase
{
    private UIButton btnYES, btnNO, btnClose;
    private System.Action yesAction;

    void Awake()
    {
        base.Awake();
        InitComp();
    }
    void InitComp()
    {
        btnYES = UIHelper.SubComponentGet<UIButton>(transform, "Container/btn_yes");
        btnNO = UIHelper.SubComponentGet<UIButton>(transform, "Container/btn_no");
        btnClose = UIHelper.SubComponentGet<UIButton>(transform, "Container/btn_close");
        UIHelper.AddClickCallbackSelf(btnYES.transform, OnClickYes);
        UIHelper.AddClickCallbackSelf(btnNO.transform, OnClickReturn);
        UIHelper.AddClickCallbackSelf(btnClose.transform, OnClickReturn);

    }
    /// <summary>
    /// Replaces any earlier callback; OnClickYes invokes whatever is stored here at click time.
    /// </summary>
    public void setYes(System.Action callback)
    {
        yesAction = callback;
    }
    void OnClickYes(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        yesAction();
    }

    void OnClickReturn(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        BuyMgr.Instance.Close();
    }
    // Update is called once per frame
    void Update()
    {

    }
}
