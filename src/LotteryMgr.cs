/*
 * Lazily created singleton that sorts every DrawReward row into six libraries by LibraryID and
 * ignores other ids. For a tier, TransTheResults draws three prizes: one from an odd library and
 * two from the even library after it. It converts them to GoodsStandard values in draw order. Each
 * prize is an independent weighted pick, so the two picks from the same library can repeat.
 */
using System.Collections.Generic;
using UnityEngine;

public class LotteryMgr
{

    private static LotteryMgr instance;

    /// <summary>
    /// 对应数据表中的抽奖库id
    /// </summary>
    Dictionary<int, List<DrawReward>> rewardBoxDict;

    List<DrawReward> Rewawrd1;
    List<DrawReward> Rewawrd2;
    List<DrawReward> Rewawrd3;
    List<DrawReward> Rewawrd4;
    List<DrawReward> Rewawrd5;
    List<DrawReward> Rewawrd6;

    /// <summary>
    /// Holds the prizes of the most recent draw.
    /// </summary>
    List<DrawReward> curDrawRewardList;

    public LotteryMgr()
    {
        rewardBoxDict = new Dictionary<int, List<DrawReward>>();
        var data = DataCenter.Instance.DrawRewardDB.GetAllList();
        Rewawrd1 = new List<DrawReward>();
        Rewawrd2 = new List<DrawReward>();
        Rewawrd3 = new List<DrawReward>();
        Rewawrd4 = new List<DrawReward>();
        Rewawrd5 = new List<DrawReward>();
        Rewawrd6 = new List<DrawReward>();

        for (int i = 0; i < data.Count; i++)
        {
            switch (data[i].LibraryID)
            {
                case 1: Rewawrd1.Add(data[i]); break;
                case 2: Rewawrd2.Add(data[i]); break;
                case 3: Rewawrd3.Add(data[i]); break;
                case 4: Rewawrd4.Add(data[i]); break;
                case 5: Rewawrd5.Add(data[i]); break;
                case 6: Rewawrd6.Add(data[i]); break;
            }
        }

        rewardBoxDict.Add(1, Rewawrd1);
        rewardBoxDict.Add(2, Rewawrd2);
        rewardBoxDict.Add(3, Rewawrd3);
        rewardBoxDict.Add(4, Rewawrd4);
        rewardBoxDict.Add(5, Rewawrd5);
        rewardBoxDict.Add(6, Rewawrd6);
    }


    public static LotteryMgr Instance
    {
        get
        {
            if (instance == null)
                instance = new LotteryMgr();
            return instance;
        }
    }

    /// <summary>
    /// First, Second and Third map to libraries 1 and 2, 3 and 4, and 5 and 6; any other value
    /// yields an empty prize list.
    /// </summary>
    public enum rewardType 
    {
        First = 1,
        Second = 2,
        Third = 3
    }

    public GoodsFactory.GoodsStandard[] TransTheResults(rewardType type)
    {
        curDrawRewardList = TakeReward(type);
        GoodsFactory.GoodsStandard[] goodsStandards = new GoodsFactory.GoodsStandard[curDrawRewardList.Count];

        for (int i = 0; i < curDrawRewardList.Count; i++)
        {
            goodsStandards[i] = new GoodsFactory.GoodsStandard();
            goodsStandards[i].GoodsID = curDrawRewardList[i].typeid;
            goodsStandards[i].GoodsType = (GoodsFactory.Types)curDrawRewardList[i].type;
            goodsStandards[i].Number = curDrawRewardList[i].num;
        }

        return goodsStandards;
    }

    /// <summary>
    /// 抽一次
    /// </summary>
    /// <param name="type">抽奖类型</param>
    /// <returns>抽中奖品</returns>
    List<DrawReward> TakeReward(rewardType type)
    {
        List<DrawReward> drawReas = new List<DrawReward>();
        switch (type)
        {
            case rewardType.First:
                drawReas.Add(GetDraw(1));
                drawReas.Add(GetDraw(2));
                drawReas.Add(GetDraw(2));
                break;
            case rewardType.Second:
                drawReas.Add(GetDraw(3));
                drawReas.Add(GetDraw(4));
                drawReas.Add(GetDraw(4));
                break;

            case rewardType.Third:
                drawReas.Add(GetDraw(5));
                drawReas.Add(GetDraw(6));
                drawReas.Add(GetDraw(6));
                break;
        }
        return drawReas;
    }

    DrawReward GetDraw(int type)
    {
        int weightTotal = 0;
        // weight holds running totals, so entry j owns the range above weight[j-1] up to
        // weight[j].
        int[] weight = new int[rewardBoxDict[type].Count];

        int i = 0;
        for (; i < rewardBoxDict[type].Count; i++)
        {
            weightTotal += rewardBoxDict[type][i].weight;
            weight[i] = weightTotal;
        }

        // The int upper bound of Range is exclusive, so g runs from 1 to weightTotal. Example:
        // weights 5, 3, 2 give totals 5, 8, 10; g = 6 fails 6 <= 5 and picks the second entry. An
        // entry with weight 0 is never chosen.
        int g = UnityEngine.Random.Range(1, weightTotal + 1);
        for (int j = 0; j < rewardBoxDict[type].Count; j++)
        {
            if (g <= weight[j])
                return rewardBoxDict[type][j];
        }
        // Reached, for example, when the library has no entries.
        return null;
    }
}
