/*
 * NGUI view for the gun lucky draw window: on Awake it finds its buttons, labels, text table and
 * scroll view by child path, so UIGunLuckyDrawMgr can fill and wire them.
 */
using UnityEngine;

        public class UIGunLuckyDraw : UIBase
        {
            //外部组件
            public UIButton btnCancel;
            public UIButton btnContinue;
            public UIButton btnDraw;
            public UILabel lblButton;
            //内部组件
            public UIScrollView svText;
            public UITable tbText;
            public UILabel lblTime;
            public UILabel lblContent;
            public UILabel lblReward;


            Transform cacheTrans;

            private void Awake()
            {
                // Runs UIBase setup before the child lookups.
                base.Awake();
                cacheTrans = transform;

                // Each path must match the prefab hierarchy; a missing child makes Find return
                // null and the GetComponent call throw. Found components replace whatever was
                // assigned to these public fields.
                btnCancel = cacheTrans.Find("btnCancel").GetComponent<UIButton>();
                btnContinue = cacheTrans.Find("btnContinue").GetComponent<UIButton>();
                lblButton = cacheTrans.Find("btnContinue/lblButton").GetComponent<UILabel>();
                lblTime = cacheTrans.Find("textScroll/Table/sprTime/lblTime").GetComponent<UILabel>();
                lblContent = cacheTrans.Find("textScroll/Table/sprContent/lblContent").GetComponent<UILabel>();
                lblReward = cacheTrans.Find("textScroll/Table/sprReward/lblReward").GetComponent<UILabel>();
                svText = cacheTrans.Find("textScroll").GetComponent<UIScrollView>();
                tbText = cacheTrans.Find("textScroll/Table").GetComponent<UITable>();
                btnDraw = cacheTrans.Find("btnDraw").GetComponent<UIButton>();
            }
        }
