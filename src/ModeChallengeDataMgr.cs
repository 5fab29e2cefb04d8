/*
 * Tracks how many endless-mode awards can be claimed, cached in awardCanGet and persisted as a
 * stored record keyed by curDataId. RefreshEndlessAwardTime fetches the server time and turns it
 * into a yyyyMMdd integer. It passes that integer to SetData, which resets the count to one when
 * the record is missing or older than that day.
 */
using UnityEngine;
using System;
using Net;
using CodeStage.AntiCheat.ObscuredTypes;

public class ModeChallengeDataMgr
{

	private static ModeChallengeDataMgr instance;
	public int endlessAwardRate = 15;
	private int awardCanGet = 0;
	public int curDataId = 1;

	private StorageChallengeDataModel endlessAwardModel;
	private StorageChallengeData endlessAwardData;
	/// <summary>
	/// Starts from the stored Times, or 0 when no record exists yet.
	/// </summary>
	private ModeChallengeDataMgr(){

		endlessAwardModel = LocalStorageMgr.Instance.GetLocalData<StorageChallengeDataModel>(GoodsFactory.Types.TFire_ChallengeData);

		endlessAwardData = endlessAwardModel.GetLocalData(curDataId);

		awardCanGet = 0;

		if (endlessAwardData != null) {
			awardCanGet = endlessAwardData.Times;
		}
	}

	public static ModeChallengeDataMgr Instance{
		get{ 
			if (instance == null) {
				instance = new ModeChallengeDataMgr ();
			}
			return instance;
		}
	}

	public ObscuredInt GetEndlessAwardCanGet()
	{
		return awardCanGet;
	}

	/// <summary>
	/// Dates compare as yyyyMMdd integers, so a later day is the larger number; a record from the
	/// same day is left unchanged.
	/// </summary>
	public void SetData(int netTimeInt)
    {
        endlessAwardData = endlessAwardModel.GetLocalData(curDataId);

        // 没有数据 恭维1次
        if (endlessAwardData == null) {
			awardCanGet = 1;
			endlessAwardModel.SetLocalData (curDataId, netTimeInt, awardCanGet, 0,1);   
			endlessAwardModel.Save ();
		} else {
			if (endlessAwardData.Date < netTimeInt) {
				awardCanGet = 1;
				endlessAwardModel.SetLocalData (curDataId, netTimeInt, awardCanGet, 0,1);   
				endlessAwardModel.Save ();
			}
		}
	}

	/// <summary>
	/// Reloads from storage and returns true when no award is available: Times below 1, or no
	/// record. With no record, it writes one with zero awards and the early fixed date, so the next
	/// SetData resets it to one.
	/// </summary>
	public bool UpdateData()
	{
        endlessAwardModel = LocalStorageMgr.Instance.GetLocalData<StorageChallengeDataModel>(GoodsFactory.Types.TFire_ChallengeData);
        
        endlessAwardData = endlessAwardModel.GetLocalData(curDataId);
		
		if (endlessAwardData != null) {

			awardCanGet = endlessAwardData.Times;

			if (awardCanGet >= 1)
            {
				return false;
			} else {
				return true;
			}
		} 
        else
        {
			awardCanGet = 0;

			endlessAwardModel.SetLocalData (curDataId, 19700101, awardCanGet, 0,1);   

			endlessAwardModel.Save ();

			return true;
		}
	}

    Action onNetCallBack= null;
	public void RefreshEndlessAwardTime(Action callBack){

		onNetCallBack = callBack;

		HttpHelper.HH.AddListener (rallario.CSCmdType.GET_SERVER_TIME_RES , OnGetServerTimeRes);
		
		HttpHelper.HH.SendMsg (rallario.CSCmdType.GET_SERVER_TIME_REQ, new rallario.GetServerTimeReq (),true);
	}

	/// <summary>
	/// Whatever the outcome, the listener is removed and the callback runs, so callers continue
	/// even when the request fails.
	/// </summary>
	private void OnGetServerTimeRes(Message msg)
    {
		if (msg != null) {
			rallario.GetServerTimeRes msgBody = msg.Body<rallario.GetServerTimeRes> ();
			
			if (msgBody != null && msgBody.RetCode == (int)ErrorCode.SUCCESS_0) {
				
				DateTime curTime = UnGfx.ConvertIntDateTime (msgBody.cur_timestamp_ins);
				
				int netTimeInt = int.Parse(curTime.ToString("yyyyMMdd"));
                
				SetData (netTimeInt);
			}
            else if (msgBody != null)
            {
				TipMgr.Instance.SetNetTipInfo (msgBody.RetCode);
			}
		}

		HttpHelper.HH.RemoveListener (rallario.CSCmdType.GET_SERVER_TIME_RES , OnGetServerTimeRes);

		if (onNetCallBack != null) {
			onNetCallBack ();
		}
	}
}
