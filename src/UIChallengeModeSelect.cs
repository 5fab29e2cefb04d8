/*
 * The challenge-mode menu view. On Awake it finds its top bar, three mode buttons, lock overlays
 * and labels by child path, and routes the top bar's return action to
 * UIChallengeModeSelectMgr.Close.
 */
using DG.Tweening;
using UnityEngine;

using UnityEngine.UI;

public class UIChallengeModeSelect : UIBase
{

    public UITop uitop;
    public UIButton btnEndless, btnBking, btnBoss;
    public GameObject rewardRate;
    public UILabel lblRate,lblGunKing;
    private Transform cacheTrans;

    public GameObject lockBossChallenge;
    public GameObject lockGunKing;

    private void Awake()
    {
        base.Awake();
        cacheTrans = transform;
        uitop = cacheTrans.Find("Top").GetComponent<UITop>();
        btnEndless = cacheTrans.Find("btnEndless").GetComponent<UIButton>();
        btnBking = cacheTrans.Find("btnBking").GetComponent<UIButton>();
        btnBoss = cacheTrans.Find("btnBoss").GetComponent<UIButton>();
        rewardRate = cacheTrans.Find("RewadRate").gameObject;
        lockBossChallenge = cacheTrans.Find("btnBoss/Lock").gameObject;
        lockGunKing = cacheTrans.Find("btnBking/Lock").gameObject;

        lblRate = cacheTrans.Find("RewadRate/lblRate").GetComponent<UILabel>();
        lblGunKing = cacheTrans.Find("btnBking/lblGunking").GetComponent<UILabel>();
        // Wakes the top bar explicitly so it is set up before SetReturn registers Return as its
        // return handler.
        uitop.Awake();
        uitop.SetReturn(Return);

    }

    //返回列表菜单
    private void Return()
    {
        UIChallengeModeSelectMgr.Instance.Close();
    }
}
