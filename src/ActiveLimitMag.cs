/*
 * A lazily created singleton that keeps a counter in ObscuredPrefs under the key ActiveLimitMode
 * and uploads it as a score with rank_type 5. Add raises the counter by one only while the
 * timed-challenge headshot activity is in progress. UploadIntegral sends the current value and
 * registers a one-shot response listener that runs the caller's callback only on RetCode 0.
 */
using rallario;
using Net;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using LuaInterface;

public class ActiveLimitMag
{
    private static ActiveLimitMag instance;
    Action CallBack = null;
    public static ActiveLimitMag Instance 
    {
        get 
        {
            if (instance == null)
            {
                instance = new ActiveLimitMag();
            }
            return instance;
        }
    }

    public void UploadIntegral(Action _CallBack)
    {
        // Only one callback is held, so a second upload sent before the reply replaces the first
        // callback.
        CallBack = _CallBack;
        rallario.CSUploadScoreReq req = new rallario.CSUploadScoreReq();
        req.rank_type = 5;
        req.score = (int)Load();
        HttpHelper.HH.AddListener(CSCmdType.CS_UPLOAD_SCORE_RES, OnUploadIntegral);
        HttpHelper.HH.SendMsg(rallario.CSCmdType.CS_UPLOAD_SCORE_REQ, req);
    }

    public void OnUploadIntegral(Message msg)
    {
        if (msg != null)
        {
            var res = msg.Body<rallario.CSUploadScoreRes>();
            if (res!= null)
            {
                if (res.RetCode == 0)
                {
                    CallBack();
                }
            }
        }
        // Removed whatever the outcome, so each upload handles exactly one response; a failed
        // reply never calls the callback.
        HttpHelper.HH.RemoveListener(CSCmdType.CS_UPLOAD_SCORE_RES, OnUploadIntegral);
    }

    public bool IsOpen() 
    {
        var info = OperateCenter.Instance.GetDuringActive(rallario.EnmActiveType.EnmActiveTypeTimedChallengeHeadshot);
        if (info != null) 
        {
            return true;
        }
        return false;
    }

    public void Add() 
    {
        if (IsOpen()) 
        {
            Save();
        }
    }
    public ObscuredInt Load() 
    {
        return ObscuredPrefs.GetInt("ActiveLimitMode");
    }
    public void Save() 
    {
        // Read, add one, write back: a stored 4 becomes 5.
        ObscuredPrefs.SetInt("ActiveLimitMode", (int) Load() + 1);
    }
}
