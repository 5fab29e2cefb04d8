namespace Net
{
    /// <summary>
    /// Result code of a reply; only success is named, as RetCode.EnmOK.
    /// </summary>
    public enum EnmRetCode
    {
        EnmRetCode_SUCCEED = 0,
    }

    public enum ErrorCode
    {
        SUCCESS_0 = 0,
    }

    /// <summary>
    /// CSMatchReq.match_type: points (police against bandits), close range and Gun King, the same
    /// numbers as rallario.EnmPvpType.
    /// </summary>
    public enum EnmMatchType
    {
        POINT = 1,
        SHORTRANGE = 2,
        DOUBLETAP = 3,
    }

    /// <summary>
    /// Ranking kinds as rallario.EnmRankType numbers them: the PVP points and the close range week.
    /// </summary>
    public enum RANK_TYPE
    {
        RANK_TYPE_COMPETITION = 1,
        RANK_TYPE_PVPSERVICEWEEK = 3,
    }

    /// <summary>
    /// The local state of one event reward: not yet reached, claimable, claimed.
    /// </summary>
    public enum EnmActiveMissionState
    {
        TNoActive = 0,
        TActive = 1,
        TIsGet = 2,
    }

    /// <summary>
    /// CSGetActiveInfoRes.state of an event that is over (2 is running).
    /// </summary>
    public enum EnmActiveState
    {
        TIsEnd = 3,
    }
}
