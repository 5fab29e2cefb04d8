/*
 * Shows the PVP end-of-match screen: a win, defeat or rank title, team kill totals, a per-player
 * results table split into two teams, experience, gold and score rewards, and dropped items.
 * Callers feed it through the Set methods. SetTeamKill orders the players and hands each to a
 * UIPVPClearTeamItem row, while SetDrop fills award slots one after another and CheckIsCloseDropGo
 * hides the drop panel if none were filled. The play-again button records statistics according to
 * the last title set, closes the screen and asks the hall to go to scene 0.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIPVPClearance : UIBase
{
    public UILabel lblPoliceKill;
    public UILabel lblBanditKill;

    public UIPVPClearTeamItem[] clearTeamItems;
    public GameObject goReturn;
    public GameObject goOnce;
    public GameObject goSuccess,goDefeat;

    public UILabel lblExp;
    public UILabel lblGold;
    public UILabel lblScore;

    public UIAwardItem[] awardArray;

    GameObject goRankTitle;

    void Awake()
    {
        base.Awake();
        clearTeamItems = transform.Find("Team/Grid").GetComponentsInChildren<UIPVPClearTeamItem>();
        goRankTitle = transform.Find("sprRank").gameObject;
        UIEventListener.Get(goOnce).onClick = OneMoreTime;

        awardArray = transform.Find("drop/awardGrid").GetComponentsInChildren<UIAwardItem>();
        // All award slots start hidden; SetDrop reveals them in order.
        for (int i = 0; i < awardArray.Length; i++)
        {
            awardArray[i].gameObject.SetActive(false);
        }
        goDrop = transform.Find("drop").gameObject;
        dropIndex = 0;
    }


    void OneMoreTime(GameObject go)
    {
        // The win flag comes from SetTitle or SetTitleRank, so one of them must run before this
        // button is pressed for the recorded statistic to match the result.
        DataStatistics.recordTime = Time.time;
        if (win)
        {
            DataStatistics.StatisticsPvpEnter(ChapterState.EnterSuccessAgain);
        }
        else
        {
            DataStatistics.StatisticsPvpEnter(ChapterState.EnterFailureAgain);
        }

        SoundMgr.Instance.PlayClip("Click");
        Close(20f);
        HallSys.Instance.GotoScene(0);
    }

    bool win;

    public void SetTitle(bool IsWin)
    {
        win = IsWin;
        goSuccess.SetActive(IsWin);
        goDefeat.SetActive(!IsWin);
    }

    /// <summary>
    /// Rank mode hides both result titles and shows the rank title instead, but still stores the
    /// result for OneMoreTime.
    /// </summary>
    public void SetTitleRank(bool isWin)
    {
        win = isWin;
        goSuccess.SetActive(false);
        goDefeat.SetActive(false);
        goRankTitle.SetActive(true);
    }

    public void SetPoliceKill(int kill)
    {
        lblPoliceKill.text = kill.ToString();
    }

    public void SetBanditKill(int kill)
    {
        lblBanditKill.text = kill.ToString();
    }

   

    /// <summary>
    /// Splits everyone except the owner into Good and Bad lists and sorts each by kill count,
    /// descending because the CompareTo result is negated. The owner then goes to the front of the
    /// smaller list, with ties going to the Good list. Example: 2 other Good and 3 other Bad
    /// players give lists of 2 and 3; 2 is not greater than 3, so the owner joins the Good list and
    /// both lists hold 3. Non-owner entities of any other team type are left out.
    /// </summary>
    public void SetTeamKill(Dictionary<PVPEntity, MatchPlayer> entityDict,int ownerWpConfigID)
    {
        List<PVPEntity> list1 = new List<PVPEntity>();
        List<PVPEntity> list2 = new List<PVPEntity>();

        PVPEntity ownerEntity = null;
        foreach (var kv in entityDict)
        {
            if (kv.Value.teamType == TeamType.Good)//好蛋
            {
                if (kv.Value.isOwn)//拥有者
                {
                    ownerEntity = kv.Key;
                }
                else
                {
                    list1.Add(kv.Key);
                }
            }
            else if (kv.Value.teamType == TeamType.Bad)//坏蛋
            {
                if (kv.Value.isOwn)
                {
                    ownerEntity = kv.Key;
                }
                else
                {
                    list2.Add(kv.Key);
                }
            }
        }
        list1.Sort((x,y)=> {
            return -x.killList.Count.CompareTo(y.killList.Count);
        });
        list2.Sort((x, y) => {
            return -x.killList.Count.CompareTo(y.killList.Count);
        });

        if (list1.Count > list2.Count)
        {
            list2.Insert(0, ownerEntity);
        }
        else
        {
            list1.Insert(0, ownerEntity);
        }



        // Rows are filled consecutively: the first list takes slots 0 to count-1, and the second
        // starts at slot count.
        MatchPlayer matchPlayer = null;
        int count = list1.Count;
        for (int i = 0; i < count; i++)
        {
            matchPlayer = entityDict[list1[i]];
            if (matchPlayer.isOwn)
            {
                clearTeamItems[i].UpdateItem(matchPlayer.name, matchPlayer.level, list1[i].killList.Count, list1[i].deadList.Count, ownerWpConfigID,matchPlayer.isOwn, list1[i].MVP);
            }
            else
            {
                // Other players' weapon id is gun_id divided by 1000 with integer division, so
                // 12345 gives 12; the owner's row uses ownerWpConfigID instead.
                clearTeamItems[i].UpdateItem(matchPlayer.name, matchPlayer.level, list1[i].killList.Count, list1[i].deadList.Count, matchPlayer.gun_id / 1000,matchPlayer.isOwn, list1[i].MVP);
            }
        }

        for (int i = 0; i < list2.Count; i++)
        {
            matchPlayer = entityDict[list2[i]];
            if (matchPlayer.isOwn)
            {
                clearTeamItems[count + i].UpdateItem(matchPlayer.name, matchPlayer.level, list2[i].killList.Count, list2[i].deadList.Count, ownerWpConfigID,matchPlayer.isOwn, list2[i].MVP);
            }
            else
            {
                clearTeamItems[count + i].UpdateItem(matchPlayer.name, matchPlayer.level, list2[i].killList.Count, list2[i].deadList.Count, matchPlayer.gun_id / 1000, matchPlayer.isOwn, list2[i].MVP);
            }
        }
    }


    public void SetReward(int exp, int gold,int score,int totalScore)
    {
        SetReward(exp, gold);
        // A score of zero or below is shown in red with no sign added, a positive score in green
        // with a plus; the [rrggbb] ... [-] pairs are NGUI color tags.
        if (score <= 0)
        {
            lblScore.text = "积分   " + totalScore + "([ff0000]" + score + "[-])";
        }
        else
        {
            lblScore.text = "积分   " + totalScore + "([00ff00]+" + score + "[-])";
        }
    }

    public void SetReward(int exp, int gold)
    {
        lblExp.text = "[5a99f0]经验[-]       +" + exp;
        lblGold.text = "[5a99f0]黄金[-]       [c48950]+" + gold + "[-]";
    }

    public GameObject goDrop;

    /// <summary>
    /// Number of award slots filled so far, which is also the index of the next one; it is reset
    /// only in Awake.
    /// </summary>
    int dropIndex;
    public void SetDrop(GoodsFactory.GoodsStandard dropGoods)
    {
        // Drops with a count of zero or less are ignored and take no slot.
        if ((int)dropGoods.Number > 0)
        {
            awardArray[dropIndex].gameObject.SetActive(true);
            // Items whose config type is 4 get a 64 by 64 icon; all others get 128 by 64.
            if (DataCenter.Instance.ItemsDB[(int)dropGoods.GoodsID].type == 4)
            {
                awardArray[dropIndex].UpdateItem(dropGoods, 64, 64);
            }
            else
            {
                awardArray[dropIndex].UpdateItem(dropGoods, 128, 64);
            }
            dropIndex++;
        }
    }
    /// <summary>
    /// Meant to follow the SetDrop calls: hides the whole drop panel when none of them filled a
    /// slot.
    /// </summary>
    public void CheckIsCloseDropGo()
    {
        if (dropIndex <= 0)
        {
            goDrop.SetActive(false);
        }
    }
}
