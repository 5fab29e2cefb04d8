/*
 * Name-entry dialog for creating a role. Confirming sends a create-role request with the trimmed
 * name; a successful create-role response stores the UID and nickname and then uploads the local
 * currency totals; a successful upload response broadcasts update messages and closes the dialog.
 * A failed response shows a network tip for its return code. The network listeners are added in
 * Awake and removed in OnDestroy, so they last exactly as long as the object.
 */
using Net;
using UnityEngine;

public class UIChangeName : UIBase
{
    private UIInput iptName;
    private GameObject btnClose;
    private GameObject btnYes;
    private GameObject btnRamdomName;

    void Awake()
    {
        base.Awake();

        iptName = transform.Find("iptName").GetComponent<UIInput>();
        btnClose = transform.Find("btnClose").gameObject;
        btnYes = transform.Find("btnYes").gameObject;
        btnRamdomName = transform.Find("btnRamdomName").gameObject;

        UIEventListener.Get(btnClose).onClick = Hide;
        UIEventListener.Get(btnYes).onClick = ChangeName;
        UIEventListener.Get(btnRamdomName).onClick = RamdomName;

        HttpHelper.HH.AddListener(rallario.CSCmdType.CS_CREATE_ROLE_RES, OnCreateRoleRes);
        HttpHelper.HH.AddListener(rallario.CSCmdType.UPLOAD_ROLE_RES, OnUpLoadRoleRes);

        // Opening the dialog finishes the current guide instruction; Hide calls DoInstruction
        // again if the player cancels.
        GuideMgr.Instance.FinishInstruction();
    }

    void OnDestroy()
    {
        base.OnDestroy();

        HttpHelper.HH.RemoveListener(rallario.CSCmdType.CS_CREATE_ROLE_RES, OnCreateRoleRes);
        HttpHelper.HH.RemoveListener(rallario.CSCmdType.UPLOAD_ROLE_RES, OnUpLoadRoleRes);
    }

    private void OnCreateRoleRes(Message msg)
    {
        if (msg != null)
        {
            var body = msg.Body<rallario.CSCreateRoleRes>();
            // A null message or null body is ignored without feedback; only a non-null body with a
            // non-zero code shows a tip.
            if (body != null && body.RetCode == 0)
            {
                UserMgr.Instance.SetUID(body.RoleData.Uid);
                UserMgr.Instance.SetNickName(body.RoleData.Name);

                rallario.UploadRoleReq req = new rallario.UploadRoleReq();
                req.cheat_info = new rallario.CheatInfo();
                // Gold and diamond balances and the totals spent are read from CurrencyMgr at the
                // moment the response arrives.
                req.cheat_info.diamonds = (uint)CurrencyMgr.Instance.Diamond;
                req.cheat_info.gold = (uint)CurrencyMgr.Instance.Gold;
                req.cheat_info.consume_diamond = (uint)CurrencyMgr.Instance.TotalCostDiamond;
                req.cheat_info.consume_gold = (uint)CurrencyMgr.Instance.TotalCostGold;

                HttpHelper.HH.SendMsg(rallario.CSCmdType.UPLOAD_ROLE_REQ, req);
            }
            else if (body != null)
            {
                TipMgr.Instance.SetNetTipInfo(body.RetCode);
            }
        }
    }

    private void OnUpLoadRoleRes(Message msg)
    {
        if (msg != null)
        {
            var body = msg.Body<rallario.UploadRoleRes>();
            if (body != null && body.RetCode == 0)
            {
                Messenger.Broadcast("MSG_DATA_UPDATE");
                Messenger.Broadcast("MSG_GET_NAME_SUCCE");
                Messenger.Broadcast("MSG_CREATE_ROLE_SUCCEED");
                Close(20f);
            }
            else if (body != null)
            {
                TipMgr.Instance.SetNetTipInfo(body.RetCode);
            }
        }
    }

    private void Hide(GameObject go)
    {
        DataStatistics.StatisticsClikButton("取消注册");

        Close(20f);
        // Pairs with FinishInstruction in Awake: closing without a name hands control back to the
        // guide.
        GuideMgr.Instance.DoInstruction();
    }

    private void ChangeName(GameObject go)
    {
        DataStatistics.StatisticsClikButton("确定注册");

        string name = iptName.value.Trim();
        // Input made only of whitespace trims to empty, so it shows a prompt instead of sending a
        // request.
        if (name.Length > 0)
        {
            HttpHelper.HH.SendMsg(rallario.CSCmdType.CS_CREATE_ROLE_REQ, new rallario.CSCreateRoleReq { Name = name });
        }
		else
		{
			TipMgr.Instance.setTipInfo("请输入名字!");
		}
    }

    private void RamdomName(GameObject go)
    {
        DataStatistics.StatisticsClikButton("更换名字");

        // Requests a random name with Sex fixed at 1; this class registers no listener for that
        // reply, and SetName is what writes a name into the input field.
        HttpHelper.HH.SendMsg(rallario.CSCmdType.CS_RAND_NAME_REQ, new rallario.CSRandNameReq {  Sex = (byte)1 });
    }

    public void SetName(string name)
    {
        iptName.value = name;
    }
}
