/*
 * Challenge mode screen with a single mode button that plays the click sound, loads a fixed scene
 * and closes the screen through ChalenMgr. Start fills the top bar with gold and diamonds and
 * routes its return button to ChalenMgr.CloseChalen, which also restores the main hall.
 */
using UnityEngine;

public class UIChalen : UIBase
{
    private UIButton btnMode1;
    public UITop uitop;
    private void InitComp()
    {
        btnMode1 = (UIButton)UIHelper.SubComponentGet(transform, "view/container/modeKind1", typeof(UIButton).ToString());
        UIHelper.AddClickCallbackSelf(btnMode1.gameObject.transform, OnClickGo);
    }

    private void OnClickGo(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        LevelSys.Instance.GotoScene(150102);
        ChalenMgr.Instance.Close();
    }

    void Awake()
    {
        base.Awake();
        InitComp();
    }
    void Start()
    {
        base.Start();
        uitop.RefreshGold((float)CurrencyMgr.Instance.Gold);
        uitop.RefreshDiamond((float)CurrencyMgr.Instance.Diamond);
        uitop.SetReturn(ChalenMgr.Instance.CloseChalen);
    }
}
