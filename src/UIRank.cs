/*
 * Fills a leaderboard popup with six fixed rows plus a row for the player, taken from a
 * CSQueryRankRes. Awake caches each row's name and score labels. SetInfo picks a layout by
 * rank_type: type 2 fills a wave column, and any other type shows a grade icon that PVPRankMgr
 * chooses from the score. Rows past the list length are hidden, and a missing my_rank hides the
 * player row except its background.
 */
using System.Collections.Generic;
using UnityEngine;
using rallario;

/// <summary>
/// 榜单战
/// </summary>
public class UIRank : UIBase {
    /// <summary>
    /// Indexed by row: 0 is the child rank1 and 5 is rank6.
    /// </summary>
    UILabel[] names;
    /// <summary>
    /// waves and ranks are filled in SetInfo, only for the layout that rank_type selects.
    /// </summary>
    UILabel[] waves;
    UITexture[] ranks;
    UILabel[] scores;
    UILabel myName;
    UILabel myWave;
    UITexture myRank;
    UILabel myScore;
    UILabel myRanklbl;
    public GameObject btnClose;

	// Use this for initialization
    void Awake()
    {
        base.Awake();
        btnClose = transform.Find("btnClose").gameObject;
        // The six slots match the prefab paths rank1 to rank6.
        names = new UILabel[6];
        waves = new UILabel[6];
        ranks = new UITexture[6];
        scores = new UILabel[6];
        for (int i = 0; i < 6; i++)
        {
            names[i] = transform.Find("rank/rank" + (i + 1) + "/name").GetComponent<UILabel>();
            scores[i] = transform.Find("rank/rank" + (i + 1) + "/score").GetComponent<UILabel>();
        }
        myName = transform.Find("rank/myrank/name").GetComponent<UILabel>();
        myScore = transform.Find("rank/myrank/score").GetComponent<UILabel>();
        myRanklbl = transform.Find("rank/myrank/rank").GetComponent<UILabel>();
    }

    /// <summary>
    /// 显示排行榜
    /// </summary>
    /// <param name="info"></param>
    public void SetInfo(rallario.CSQueryRankRes info)
    {
        if (info != null)
        {
            if (info.rank_type == 2)
            {
                List<rallario.RankInfo> list = info.query_rank_list;
                // query_rank_list must hold at most six entries, since the label arrays have six
                // slots.
                for (int i = 0; i < list.Count; i++)
                {
                    names[i].text = list[i].name;
                    names[i].gameObject.SetActive(true);
                    waves[i] = transform.Find("rank/rank" + (i + 1) + "/wave").GetComponent<UILabel>();
                    waves[i].gameObject.SetActive(true);
                    waves[i].text =list[i].wave_num.ToString();
                    scores[i].text = list[i].score.ToString();
                    scores[i].gameObject.SetActive(true);
                }
                // Example: with 4 entries, rows 5 and 6 are hidden.
                for (int i = list.Count; i < 6; i++)
                {
                    names[i].gameObject.SetActive(false);
                    waves[i] = transform.Find("rank/rank" + (i + 1) + "/wave").GetComponent<UILabel>();
                    waves[i].gameObject.SetActive(false);
                    scores[i].gameObject.SetActive(false);
                }
                RankInfo myInfo = info.my_rank;
                if (myInfo != null)
                {
                    // Rank 0 shows a not-ranked text instead of a number.
                    myRanklbl.text = myInfo.rank != 0 ? myInfo.rank.ToString() : "未上榜";
                    myName.text = myInfo.name;
                    myWave = transform.Find("rank/myrank/wave").GetComponent<UILabel>();
                    myWave.text = myInfo.wave_num.ToString();
                    myScore.text = myInfo.score.ToString();
                }
                else
                {
                    // With no player entry, every child of the myrank row except bg is hidden.
                    for (int i = 0; i < myName.transform.parent.childCount; i++)
                    {
                        if (myName.transform.parent.GetChild(i).name != "bg")
                        {
                            myName.transform.parent.GetChild(i).gameObject.SetActive(false);
                        }
                    }
                }
            }
            else
            {
                List<rallario.RankInfo> list = info.query_rank_list;
                for (int i = 0; i < list.Count; i++)
                {
                    names[i].text = list[i].name;
                    ranks[i] = transform.Find("rank/rank" + (i + 1) + "/txtIcon").GetComponent<UITexture>();
                    // The icon depends only on the score; if no grade matches, the texture keeps
                    // its previous image.
                    PVPGrad tmpGrad = PVPRankMgr.Instance.GetGrad(list[i].score);
                    if (tmpGrad != null)
                    {
                        UIHelper.SetTexture(ranks[i], tmpGrad.gradIcon);
                    }

                    scores[i].text = list[i].score.ToString();
                }
                for (int i = list.Count; i < 6; i++)
                {
                    names[i].gameObject.SetActive(false);
                    ranks[i] = transform.Find("rank/rank" + (i + 1) + "/txtIcon").GetComponent<UITexture>();
                    ranks[i].gameObject.SetActive(false);
                    scores[i].gameObject.SetActive(false);
                }
                RankInfo myInfo = info.my_rank;
                if (myInfo != null)
                {
                    myRanklbl.text = myInfo.rank != 0 ? myInfo.rank.ToString() : "未上榜";
                    myName.text = myInfo.name;
                    myRank = transform.Find("rank/myrank/txtIcon").GetComponent<UITexture>();
                    PVPGrad tmpGrad = PVPRankMgr.Instance.GetGrad(myInfo.score);
                    if (tmpGrad != null)
                    {
                        UIHelper.SetTexture(myRank, tmpGrad.gradIcon);
                    }
                    myScore.text = myInfo.score.ToString();
                }
                else
                {
                    for (int i = 0; i < myName.transform.parent.childCount; i++)
                    {
                        if (myName.transform.parent.GetChild(i).name != "bg")
                        {
                            myName.transform.parent.GetChild(i).gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
        else
        {
            // A null response only logs an error, and the rows keep their prefab contents.
            LuaInterface.Debugger.LogError("Rank data send failed!!");
        }
    }
}
