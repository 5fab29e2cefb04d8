/*
 * Turns the number of opened treasure boxes into rewards when MSG_BATTLE_VICTORY arrives, then
 * shows the clearance screen. Each box rolls one weighted drop from its own config row, grants it
 * at once, appends a line to a summary text and merges it into a running list, and activity
 * bonuses may add more. After the clearance UI loads, gold and diamonds are summed out of that
 * list and passed separately, along with the remaining items and the text.
 */
using UnityEngine;
using SimpleSQL;
using System.Text;
using System.Collections.Generic;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class TreasureClearanceComp : ModeCompBase
{
    UITreasureClearance uiClearance;
    LevelSys levelSys;
    StringBuilder builder;
    /// <summary>
    /// Set from TreasureBattleComp when victory arrives.
    /// </summary>
    public int GetTotalBox = 0;
    public List<GoodsFactory.GoodsStandard> m_dropGoods = new List<GoodsFactory.GoodsStandard>();
    public TreasureClearanceComp()
        : base()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        m_type = ModeComponentType.COMP_CLEARANCE;
        levelSys = LevelSys.Instance;
        builder = new StringBuilder();
        Messenger.AddListener<LevelType, int>("MSG_BATTLE_VICTORY", OnBattleVictory);
    }

    public override void Uninitialize()
    {
        base.Uninitialize();
        Messenger.RemoveListener<LevelType, int>("MSG_BATTLE_VICTORY", OnBattleVictory);
    }
    GoodsFactory.GoodsStandard GetDropItem(LevelTreasureDrop dropConfig)
    {
        // The six weights are summed, and rand is then drawn from 0 to Total inclusive, because
        // the integer Random.Range excludes its upper bound.
        int Total = dropConfig.weight1;
        Total += dropConfig.weight2;
        Total += dropConfig.weight3;
        Total += dropConfig.weight4;
        Total += dropConfig.weight5;
        Total += dropConfig.weight6;

        GoodsFactory.GoodsStandard g = new GoodsFactory.GoodsStandard();

        int rand = UnityEngine.Random.Range(0, Total + 1);
        // Each slot is tested against what remains of rand. With weights 10 and 20 and the rest 0,
        // a rand of 0–10 picks slot 1, while 11–30 drops to 1–20 after subtracting 10 and picks
        // slot 2.
        if (rand <= dropConfig.weight1)
        {
            g.GoodsID = dropConfig.id1;
            g.GoodsType = (GoodsFactory.Types)dropConfig.type1;
            g.Number = dropConfig.num1;
            return g;
        }
        rand -= dropConfig.weight1;
        if (rand <= dropConfig.weight2)
        {
            g.GoodsID = dropConfig.id2;
            g.GoodsType = (GoodsFactory.Types)dropConfig.type2;
            g.Number = dropConfig.num2;
            return g;
        }
        rand -= dropConfig.weight2;
        if (rand <= dropConfig.weight3)
        {
            g.GoodsID = dropConfig.id3;
            g.GoodsType = (GoodsFactory.Types)dropConfig.type3;
            g.Number = dropConfig.num3;
            return g;
        }
        rand -= dropConfig.weight3;
        if (rand <= dropConfig.weight4)
        {
            g.GoodsID = dropConfig.id4;
            g.GoodsType = (GoodsFactory.Types)dropConfig.type4;
            g.Number = dropConfig.num4;
            return g;
        }
        rand -= dropConfig.weight4;
        if (rand <= dropConfig.weight5)
        {
            g.GoodsID = dropConfig.id5;
            g.GoodsType = (GoodsFactory.Types)dropConfig.type5;
            g.Number = dropConfig.num5;
            return g;
        }
        rand -= dropConfig.weight5;
        if (rand <= dropConfig.weight6)
        {
            g.GoodsID = dropConfig.id6;
            g.GoodsType = (GoodsFactory.Types)dropConfig.type6;
            g.Number = dropConfig.num6;
            return g;
        }

        return g;
    }
    void AddDropItem(GoodsFactory.GoodsStandard item)
    {
        bool isAdd = false;
        for (int i = 0; i < m_dropGoods.Count; i++)
        {
            // Merges by GoodsID alone. A second drop with the same id adds its Number to the
            // existing entry, which is read, updated and written back into the list.
            if ((int)item.GoodsID == (int)m_dropGoods[i].GoodsID)
            {
                GoodsFactory.GoodsStandard g = m_dropGoods[i];
                g.Number += item.Number;
                m_dropGoods[i] = g;
                isAdd = true;
                break;
            }
        }
        if (!isAdd)
        {
            m_dropGoods.Add(item);
        }
    }

    private void OnBattleVictory(LevelType levelType, int levelID)
    {
        AISystem.Instance.PauseAllAI();

        // Requires the treasure battle component to be registered on the current play mode.
        TreasureBattleComp TBComp = levelSys.GetPlayMode().GetComponent<TreasureBattleComp>(ModeComponentType.COMP_TREASUREBATTLE);
        GetTotalBox = TBComp.GetOpenBoxCount();
        if (ModeArderDataMgr.Instance.CanGetAward())
        {
            // Box i uses drop config 100000 + i, so the third box reads row 100003 and each box
            // has its own row.
            for (int i = 1; i <= GetTotalBox; i++)
            {
                int dropID = 100000 + i;
                LevelTreasureDrop dropConfig = DataCenter.Instance.LevelTreasureDropDB[dropID];
                GoodsFactory.GoodsStandard item = GetDropItem(dropConfig);

                if (UIActivityMgr.Instance.IsHaveActive(rallario.EnmActiveType.EnmTreasure))
                {
                    // While the treasure activity is active, each box also grants one fixed item
                    // that is neither written to the summary nor added to m_dropGoods.
                    GoodsFactory.AddGoods(new GoodsFactory.GoodsStandard
                    {
                        GoodsType = GoodsFactory.Types.TFire_Item,
                        GoodsID = 2005,
                        Number = 1
                    });
                }

                builder.Append("第");
                builder.Append(i);
                builder.Append("个补给箱获得:");
                builder.Append(GoodsFactory.GetGoodsName(item));
                builder.Append("*");
                builder.Append((int)item.Number);
                builder.Append("  ");
                GoodsFactory.AddGoods(item);
                AddDropItem(item);

                // A summer-activity drop is added only if its Number is positive, and it goes on
                // the same summary line as the box drop.
                if (ActiveCoolSummerMgr.Instance.IsOpen())
                {
                    GoodsFactory.GoodsStandard fb = ActiveCoolSummerMgr.Instance.GetDrop();
                    if ((int)fb.Number > 0)
                    {
                        builder.Append(GoodsFactory.GetGoodsName(fb));
                        builder.Append("*");
                        builder.Append((int)fb.Number);
                        GoodsFactory.AddGoods(fb);
                        AddDropItem(fb);
                    }
                }

                builder.Append("\n");
            }

            if (ActiveCoolSummerMgr.Instance.IsOpen())
            {
                // Runs once per battle, not once per box.
                ActiveCoolSummerMgr.Instance.AddIntegral();
            }
        }

        ShowClearance();
    }

    void ShowClearance()
    {
        // Closes the battle UI before loading the clearance screen, and OnLoadClearance runs once
        // that screen has loaded.
        BattleMgr.Ins.Close();
        UIManager.Instance.LoadUI("UI/Prefab/TreasureClearance", OnLoadClearance);
    }

    void OnLoadClearance(UIBase obj)
    {
        uiClearance = obj as UITreasureClearance;

        int _billsnum = 0;
        int _diamond = 0;

        int count = m_dropGoods.Count;
        // Iterates backwards so removals keep the remaining indexes valid. Gold and diamond
        // entries leave the list and become the two totals, and everything else stays as the item
        // list.
        for (int i = count - 1; i >= 0; i--)
        {
            GoodsFactory.GoodsStandard d = m_dropGoods[i];
            if (d.GoodsType == GoodsFactory.Types.TFire_Gold)
            {
                _billsnum += (int)m_dropGoods[i].Number;
                m_dropGoods.Remove(m_dropGoods[i]);
            }
            else if (m_dropGoods[i].GoodsType == GoodsFactory.Types.TFire_Diamond)
            {
                _diamond += (int)m_dropGoods[i].Number;
                m_dropGoods.Remove(m_dropGoods[i]);
            }
        }

        // builder holds one newline-terminated line per opened box.
        uiClearance.InitData(GetTotalBox, _billsnum, _diamond, m_dropGoods, builder.ToString());
    }
}
