/*
 * Runs an enrollment popup that offers free, diamond or cash entry, sends one enrollment request
 * to the server and reports success through a callback given by the caller. LoadUI stores the
 * callback and show type and loads the prefab only once; OnLoadUI hides the buttons that don't
 * apply and wires the click handlers plus a purchase-result listener. Each pay path sets
 * curPayType before RequestEnroll, which turns it into the request's enrol_way. OnEnrollRes runs
 * the callback on a zero return code and then closes. CloseSelf undoes all wiring and clears the
 * shared state so the window can be opened again.
 */
using System;
using UnityEngine;
using Net;
using rallario;

        public class UIEnrollMgr
        {
            /// <summary>
            /// Pay route chosen by the last button press; RequestEnroll maps Free, Diamond and Rmb
            /// to enrol_way 1, 2 and 3, and None leaves enrol_way at its default.
            /// </summary>
            enum PayType
            {
                None,
                /// <summary>
                /// 免费
                /// </summary>
                Free,
                /// <summary>
                /// 钻石支付
                /// </summary>
                Diamond,
                /// <summary>
                /// 金钱
                /// </summary>
                Rmb,
            }
            /// <summary>
            /// Decides which buttons OnLoadUI hides: RmbAndDiamond hides the free button, Free
            /// hides both paid buttons.
            /// </summary>
            public enum ShowType
            {
                /// <summary>
                /// 现金和钻石
                /// </summary>
                RmbAndDiamond,
                /// <summary>
                /// 免费
                /// </summary>
                Free,
            }
            private static UIEnrollMgr instance;
            public static UIEnrollMgr Instance
            {
                get
                {
                    if (instance == null)
                    {
                        instance = new UIEnrollMgr();
                    }
                    return instance;
                }
            }
            public UIEnroll cacheUI;
            private ShowType curShowType;
            private PayType curPayType;
            /// <summary>
            /// Guards against loading a second window; set in LoadUI and cleared only in CloseSelf.
            /// </summary>
            private bool isExist = false;
            private Action enrollCallBack;
            /// <summary>
            /// The callback and show type are replaced even when the window is already open, but
            /// the show type is read only in OnLoadUI, so it changes the buttons only on a fresh
            /// load.
            /// </summary>
            public void LoadUI(ShowType stype,Action enrollSuccess)
            {
                enrollCallBack = enrollSuccess;
                curShowType = stype;
                if (isExist) return;
                isExist = true;
                UIManager.Instance.LoadUI("UI/Prefab/UIEnroll", OnLoadUI);
            }
            private void OnLoadUI(UIBase obj)
            {
                cacheUI = obj as UIEnroll;
                switch (curShowType)
                {
                    case ShowType.RmbAndDiamond:
                        cacheUI.btnFree.SetActive(false);
                        break;
                    case ShowType.Free:
                        cacheUI.btnRmb.SetActive(false);
                        cacheUI.btnDiamond.SetActive(false);
                        break;
                }
                // Starts with no pay route so a request can't carry a route left over from an
                // earlier window.
                curPayType = PayType.None;

                UIEventListener.Get(cacheUI.btnFree).onClick += ClickFree;
                UIEventListener.Get(cacheUI.btnRmb).onClick += ClickRmb;
                UIEventListener.Get(cacheUI.btnDiamond).onClick += ClickDiamond;
                UIEventListener.Get(cacheUI.btnCancel).onClick += ClickCancel;
                // Lets a cash payment started in ClickRmb finish in OnBuyCallBack; CloseSelf
                // removes this listener again.
                Messenger.AddListener<int, bool>("MSG_BUY_CALLBACK", OnBuyCallBack);
            }
            private void CloseSelf()
            {
                UIEventListener.Get(cacheUI.btnFree).onClick -= ClickFree;
                UIEventListener.Get(cacheUI.btnRmb).onClick -= ClickRmb;
                UIEventListener.Get(cacheUI.btnDiamond).onClick -= ClickDiamond;
                UIEventListener.Get(cacheUI.btnCancel).onClick -= ClickCancel;
                Messenger.RemoveListener<int, bool>("MSG_BUY_CALLBACK", OnBuyCallBack);
                if (cacheUI != null)
                {
                    cacheUI.Close(20);
                    cacheUI = null;
                }
                if (enrollCallBack != null)
                {
                    // Dropping the callback means a server reply that arrives after closing can't
                    // run it.
                    enrollCallBack = null;
                }
                // Allows the next LoadUI call to load the prefab again.
                isExist = false;
            }
            private void ClickFree(GameObject go)
            {
                curPayType = PayType.Free;
                RequestEnroll();
            }
            private void ClickRmb(GameObject go)
            {
                curPayType = PayType.Rmb;
                // Only starts a purchase; the enrollment request waits for the MSG_BUY_CALLBACK
                // result handled in OnBuyCallBack.
                BuyMgr.Instance.Push(GameGoodsID.GunKignEnroll, SdkSys.GetSDKPosition(SdkSys.SDKPosition.shopWindow));
            }
            private void OnBuyCallBack(int goodsID, bool state)
            {
                // Only a successful result for goods ID 65 sends the request; failed purchases and
                // other goods are ignored and the window stays open.
                if (state && goodsID == 65)
                {
                    RequestEnroll();
                }
            }
            private bool isEnroll = false;

            private void ClickDiamond(GameObject go)
            {
                curPayType = PayType.Diamond;
                // Checks before spending, so the request goes out only after the diamond cost has
                // been taken locally.
                if (GoodsFactory.CanCostGoods(GoodsFactory.Types.TFire_Diamond, 8888, 250))
                {
                    GoodsFactory.CostGoods(GoodsFactory.Types.TFire_Diamond, 8888, 250);
                    RequestEnroll();
                }
                else
                {
                    // Not enough diamonds: nothing is sent; a purchase popup is requested instead,
                    // and the player must press the button again after buying.
                    DataStatistics.buyPointType = BuyPointType.Non;
                    SdkSys.Instance.RequestPop(BuyMgr.Instance.GetTruePayPoint(GameGoodsID.Diamond29), SdkSys.GetSDKPosition(SdkSys.SDKPosition.mainWindow), LevelPatternMgr.Instance.GetNormalLevelID(), 0);
                }
            }
            private void ClickCancel(GameObject go)
            {
                CloseSelf();
            }
            private void RequestEnroll()
            {
                // The response listener is added for each request and removed in OnEnrollRes when
                // the reply arrives.
                HttpHelper.HH.AddListener(CSCmdType.CS_DOUBLETAP_ENROL_RES, OnEnrollRes);
                CSDoubletapEnrolReq req = new CSDoubletapEnrolReq();
                req.enrol = true;

                switch (curPayType)
                {
                    case PayType.Free:
                        req.enrol_way = 1;
                        break;
                    case PayType.Diamond:
                        req.enrol_way = 2;
                        break;
                    case PayType.Rmb:
                        req.enrol_way = 3;
                        break;
                }
                HttpHelper.HH.SendMsg(CSCmdType.CS_DOUBLETAP_ENROL_REQ, req, true);
            }
            private void OnEnrollRes(Message msg)
            {
                if (msg != null)
                {
                    CSDoubletapEnrolRes res = msg.Body<CSDoubletapEnrolRes>();
                    if (res != null)
                    {
                        // Zero means success; any other code is shown as a network tip and the
                        // window stays open for another try.
                        if (res.RetCode == 0)
                        {
                            isEnroll = true;
                            if (enrollCallBack != null)
                            {
                                enrollCallBack();
                            }
                        }
                        else
                        {
                            TipMgr.Instance.SetNetTipInfo(res.RetCode);
                        }
                    }
                }
                HttpHelper.HH.RemoveListener(CSCmdType.CS_DOUBLETAP_ENROL_RES, OnEnrollRes);
                // The window closes only after a successful enrollment.
                if (isEnroll)
                {
                    CloseSelf();
                }
            }
        }
