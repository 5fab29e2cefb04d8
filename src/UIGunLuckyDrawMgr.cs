/*
 * Drives the gun lucky draw activity window from the activity-info response stored in message. It
 * keeps a per-activity state in local storage keyed by active_id. InitData creates or moves that
 * state to None or CanCheckRewards, based on whether goods curGoodId can still be bought, and
 * InitUI fills the text and disables both buttons once the state is Upload. The join and draw
 * buttons either start the gift purchase or open the reward phone-upload form, whose callback
 * OnLoadedCall stores Upload. IsInActiveTime and RefreshRedDot work without the window open, for
 * the main city red dot.
 */
using System;
using System.Collections.Generic;
using Net;
using UnityEngine;
using rallario;
using Object = UnityEngine.Object;
using CodeStage.AntiCheat.ObscuredTypes;
using Type = System.Type;

        public class UIGunLuckyDrawMgr
        {
            #region 单类
            private static UIGunLuckyDrawMgr instance;
            #endregion

            private UIGunLuckyDraw ui;
            /// <summary>
            /// 是否存在
            /// </summary>
            bool isExist = false;
            /// <summary>
            /// Must be set by outside code before LoadUI or RefreshRedDot; while it is null, no
            /// data is read and the window shows no text.
            /// </summary>
            public Message message;
            /// <summary>
            /// 活动状态数据层
            /// </summary>
            private StorageLevelRewardActionModel activeModel;
            /// <summary>
            /// 活动单条数据
            /// </summary>
            private StorageLevelRewardActionData active;
            /// <summary>
            /// Goods whose purchase state decides the activity state: once it can no longer be
            /// bought, the player counts as having joined.
            /// </summary>
            public Int32 curGoodId = 45; //购枪抽奖礼包
            private rallario.CSGetActiveInfoRes res;

            #region -------------------------------------初始方法----------------------------------------
            public static UIGunLuckyDrawMgr Instance
            {
                get
                {
                    if (instance == null)
                    {
                        instance = new UIGunLuckyDrawMgr();
                    }
                    return instance;
                }
            }

            public void LoadUI(Action finish)
            {
                // A window already open blocks the load.
                if (isExist) return;
                isExist = true;
                UIManager.Instance.LoadUI("UI/Prefab/GunLuckyDraw", OnLoadUI);
            }
            /// <summary>
            /// InitData must run before InitUI, because InitUI reads the res and activeModel values
            /// that InitData sets.
            /// </summary>
            private void OnLoadUI(UIBase obj)
            {
                ui = obj as UIGunLuckyDraw;
                InitData();
                InitUI();
                AddEvent();
            }
            /// <summary>
            /// 初始化数据
            /// </summary>
            private void InitData()
            {
                if (message != null)
                {
                    res = message.Body<CSGetActiveInfoRes>();
                    // State stays None while the gift can still be bought; if it can't, the player
                    // may check rewards.
                    activeModel = LocalStorageMgr.Instance.GetLocalData<StorageLevelRewardActionModel>(GoodsFactory.Types.TFire_LevelRewardAction);
                    active = activeModel.GetLocalData(res.gun_luck_draw_info.active_id);
                    if (active == null)
                    {
                        if (BuyMgr.Instance.CanBuyGoods(curGoodId))
                        {
                            activeModel.AddLocalData(res.gun_luck_draw_info.active_id, (int)GunLuckyDrawMgraAtiveState.None);
                            activeModel.Save();
                        }
                        else
                        {
                            activeModel.AddLocalData(res.gun_luck_draw_info.active_id, (int)GunLuckyDrawMgraAtiveState.CanCheckRewards);
                            activeModel.Save();
                        }
                    }
                    else
                    {
                        // A stored state other than Upload moves to CanCheckRewards once the gift
                        // can't be bought; a stored Upload is never moved back.
                        if (BuyMgr.Instance.CanBuyGoods(curGoodId) == false && active.State != GunLuckyDrawMgraAtiveState.Upload)
                        {
                            activeModel.AddLocalData(res.gun_luck_draw_info.active_id, (int)GunLuckyDrawMgraAtiveState.CanCheckRewards);
                            activeModel.Save();
                        }
                    }
                }
                // Runs even when there is no message.
                GuideMgr.Instance.FinishInstruction();
            }
            /// <summary>
            /// 初始化UI
            /// </summary>
            private void InitUI()
            {
                if (res == null)
                {
                    // With no response the labels stay as in the prefab and the red dots aren't
                    // refreshed.
                    return;
                }
                active = activeModel.GetLocalData(res.gun_luck_draw_info.active_id);
                // Upload means the reward form was sent; turning off the colliders stops clicks
                // and the Disabled state greys the buttons.
                if (active.State == GunLuckyDrawMgraAtiveState.Upload)
                {
                    ui.btnContinue.GetComponent<BoxCollider>().enabled = false;
                    ui.btnContinue.state = UIButtonColor.State.Disabled;
                    ui.btnDraw.GetComponent<BoxCollider>().enabled = false;
                    ui.btnDraw.state = UIButtonColor.State.Disabled;
                }

                string beginTime;
                string endTime;
                string content;
                string reward;

                // Both timestamps come from the response, so the shown dates follow the server's
                // activity window.
                DateTime dtStart = UnGfx.ConvertIntDateTime(res.gun_luck_draw_info.start_timestamp);
                beginTime = dtStart.ToString("yyyy/MM/dd");
                DateTime dtEnd = UnGfx.ConvertIntDateTime(res.gun_luck_draw_info.end_timestamp);
                endTime = dtEnd.ToString("yyyy/MM/dd");
                content = res.gun_luck_draw_info.content;
                reward = res.gun_luck_draw_info.reward;

                // The bracketed hex codes are NGUI color tags: the heading is white, the value
                // takes the second color, and [-] ends each color.
                ui.lblTime.text = "[FFFFFFFF]活动时间:[-][9EAECBFF]" + beginTime + "-" + endTime + "[-]";
                ui.lblContent.text = "[FFFFFFFF]活动内容:[-][9EAECBFF]" + content + "[-]";
                ui.lblReward.text = "[FFFFFFFF]活动奖励:[-][9EAECBFF]" + reward + "[-]";
                // The table is laid out first so that the scroll view resets against the final
                // content size.
                ui.tbText.Reposition();
                ui.svText.ResetPosition();
                RefreashBtnRedDot();
            }

            /// <summary>
            /// 注册添加事件
            /// </summary>
            private void AddEvent()
            {
                UIEventListener.Get(ui.btnContinue.gameObject).onClick += OnJoinActive;
                UIEventListener.Get(ui.btnDraw.gameObject).onClick += OnDraw;
                UIEventListener.Get(ui.btnCancel.gameObject).onClick += CloseThis;
            }
            /// <summary>
            /// 移除
            /// </summary>
            private void RemoveEvent()
            {
                UIEventListener.Get(ui.btnContinue.gameObject).onClick -= OnJoinActive;
                UIEventListener.Get(ui.btnDraw.gameObject).onClick -= OnDraw;
                UIEventListener.Get(ui.btnCancel.gameObject).onClick -= CloseThis;
            }

            private void OnJoinActive(GameObject go)
            {
                if (active.State == GunLuckyDrawMgraAtiveState.None)
                {
                    // Starts the gift purchase, then checks straight away whether the gift can
                    // still be bought; if the purchase finishes later, this check doesn't catch it
                    // and InitData does on the next load.
                    BuyMgr.Instance.Push(GameGoodsID.IceGift, SdkSys.GetSDKPosition(SdkSys.SDKPosition.mainWindow));

                    if (BuyMgr.Instance.CanBuyGoods(curGoodId) == false && active.State == GunLuckyDrawMgraAtiveState.None)
                    {
                        activeModel.AddLocalData(res.gun_luck_draw_info.active_id, (int)GunLuckyDrawMgraAtiveState.CanCheckRewards);
                        active.Save();
                        // Lets other screens refresh from the changed state.
                        Messenger.Broadcast("MSG_DATA_UPDATE");
                        RefreashBtnRedDot();
                    }
                }
                else if (active.State == GunLuckyDrawMgraAtiveState.CanCheckRewards)
                {
                    // Goods 45 matches the initial value of curGoodId; its reward entry is turned
                    // into the goods list shown in the upload form.
                    Goods goods = BuyMgr.Instance.GetGoodsData(45);
                    Reward reward = DataCenter.Instance.RewardDB[goods.rewardId];
                    if (reward != null)
                    {
                        GoodsFactory.GoodsStandard[] goodses = GoodsFactory.RewardConvertGoods(reward);
                        List<GoodsInfo> list = new List<GoodsInfo>(goodses.Length);
                        for (int i = 0; i < goodses.Length; i++)
                        {
                            GoodsInfo info = new GoodsInfo();
                            info.goods_id = (int)goodses[i].GoodsID;
                            info.goods_type = (int)goodses[i].GoodsType;
                            info.goods_num = (int)goodses[i].Number;
                            list.Add(info);
                        }
                        // OnLoadedCall runs when the form is submitted and stores the Upload
                        // state.
                        LevelRewardActionMgr.Instance.LoadUIUploadPhone("购枪抽奖", (int)LevelRewardActionEntry.GunLuckyDraw, res.gun_luck_draw_info.active_id, list, OnLoadedCall);
                    }
                }
            }
            //核查奖品
            private void OnDraw(GameObject go)
            {
                // Draw does not start a purchase, unlike join; in None it only shows a tip, and in
                // Upload nothing happens.
                if (active.State == GunLuckyDrawMgraAtiveState.None)
                {
                    TipMgr.Instance.setTipInfo("您未获得冰煞枪，无法抽奖，可点击立即参与购买礼包");
                }
                else if (active.State == GunLuckyDrawMgraAtiveState.CanCheckRewards)
                {
                    Goods goods = BuyMgr.Instance.GetGoodsData(45);
                    Reward reward = DataCenter.Instance.RewardDB[goods.rewardId];
                    if (reward != null)
                    {
                        GoodsFactory.GoodsStandard[] goodses = GoodsFactory.RewardConvertGoods(reward);
                        List<GoodsInfo> list = new List<GoodsInfo>(goodses.Length);
                        for (int i = 0; i < goodses.Length; i++)
                        {
                            GoodsInfo info = new GoodsInfo();
                            info.goods_id = (int)goodses[i].GoodsID;
                            info.goods_type = (int)goodses[i].GoodsType;
                            info.goods_num = (int)goodses[i].Number;
                            list.Add(info);
                        }
                        LevelRewardActionMgr.Instance.LoadUIUploadPhone("购枪抽奖", (int)LevelRewardActionEntry.GunLuckyDraw, res.gun_luck_draw_info.active_id, list, OnLoadedCall);
                    }
                }
            }
            //提交核查
            public void OnLoadedCall()
            {
                // Storing Upload stops InitData from turning the state back to CanCheckRewards and
                // makes the next InitUI disable both buttons.
                activeModel.AddLocalData(res.gun_luck_draw_info.active_id, (int)GunLuckyDrawMgraAtiveState.Upload);
                active.Save();

                ui.btnContinue.GetComponent<BoxCollider>().enabled = false;
                ui.btnContinue.state = UIButtonColor.State.Disabled;
                ui.btnDraw.GetComponent<BoxCollider>().enabled = false;
                ui.btnDraw.state = UIButtonColor.State.Disabled;

                TipMgr.Instance.setTipInfo("提交成功，奖励会在15个工作日内发放。");

                Messenger.Broadcast("MSG_DATA_UPDATE");
                RefreashBtnRedDot();
            }
            #endregion

            /// <summary>
            /// 判断是否开启活动
            /// </summary>
            /// <returns></returns>
            public bool IsInActiveTime()
            {
                if (message != null)
                {
                    CSGetActiveInfoRes res = message.Body<CSGetActiveInfoRes>();
                    if (res != null)
                    {
                        if (res.gun_luck_draw_info != null)
                        {
                            // Both bounds are strict and use the response header time, not the
                            // device clock: with start 100 and end 200, a header of 150 gives true
                            // while 100 or 200 give false.
                            if (res.gun_luck_draw_info.start_timestamp < (long)message.Head.timestamp && res.gun_luck_draw_info.end_timestamp > (long)message.Head.timestamp)
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
            /// <summary>
            /// 刷新按钮红点
            /// </summary>
            public void RefreashBtnRedDot()
            {
                // Reads the state again from storage, so the dots follow changes made by other
                // code; this needs res to be set.
                activeModel = LocalStorageMgr.Instance.GetLocalData<StorageLevelRewardActionModel>(GoodsFactory.Types.TFire_LevelRewardAction);
                active = activeModel.GetLocalData(res.gun_luck_draw_info.active_id);
                if (active == null)
                {
                    ui.btnContinue.transform.Find("Dot").gameObject.SetActive(false);
                    ui.btnDraw.transform.Find("Dot").gameObject.SetActive(false);
                }
                else
                {
                    // Each dot shows only while the reward can be checked.
                    ui.btnContinue.transform.Find("Dot").gameObject.SetActive(active.State == GunLuckyDrawMgraAtiveState.CanCheckRewards);
                    ui.btnDraw.transform.Find("Dot").gameObject.SetActive(active.State == GunLuckyDrawMgraAtiveState.CanCheckRewards);
                }
            }
            /// <summary>
            /// 负责主城红点
            /// </summary>
            /// <returns></returns>
            public bool RefreshRedDot()
            {
                // Outside the activity window no red dot shows, whatever the stored state.
                if (!IsInActiveTime())
                {
                    return false;
                }
                if (message != null)
                {
                    // Also replaces the res field that the open window uses.
                    res = message.Body<CSGetActiveInfoRes>();
                    activeModel = LocalStorageMgr.Instance.GetLocalData<StorageLevelRewardActionModel>(GoodsFactory.Types.TFire_LevelRewardAction);
                    active = activeModel.GetLocalData(res.gun_luck_draw_info.active_id);
                    if (active == null)
                    {
                        return false;
                    }
                    else
                    {
                        return active.State == GunLuckyDrawMgraAtiveState.CanCheckRewards;
                    }
                }
                return false;
            }
            /// <summary>
            /// 关闭自己
            /// </summary>
            /// <param name="go"></param>
            private void CloseThis(GameObject go)
            {
                SoundMgr.Instance.PlayClip("Click");
                GuideMgr.Instance.DoInstruction();
                Close();
            }
            public void Close()
            {
                // Runs before the null check on ui, so it needs ui to still be set.
                RemoveEvent();
                if (ui != null)
                {
                    ui.Close(20);
                    ui = null;
                }
                // Allows the next LoadUI call to load the window again.
                isExist = false;
            }
        }
