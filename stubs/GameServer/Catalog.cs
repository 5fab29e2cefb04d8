// Stand-in for the game server's operations tables: the events it runs, their rewards, the
// honor shop, the newcomer gifts, the robot and random names. Goods are (type, id, num) as the
// client's GoodsFactory.Types counts them: 1 diamonds (id 1111), 2 gold (id 1101), 4 items, 10 prizes sent by post (EntityReward ids).
using System.Collections.Generic;
using rallario;

namespace GameServer
{
    class Active
    {
        public int Id, Type, Pos, Label;
        public string Name, Rule;
    }

    class Tier
    {
        public int From, To, Number, Extra;
        public List<GoodsInfo> Goods;
    }

    static class Catalog
    {
        public static GoodsInfo G(int type, int id, int num) { return new GoodsInfo { goods_type = type, goods_id = id, goods_num = num }; }
        public static GoodsInfo Diamond(int num) { return G(1, 1111, num); }
        public static GoodsInfo Gold(int num) { return G(2, 1101, num); }
        public static GoodsInfo Item(int id, int num) { return G(4, id, num); }
        public static GoodsInfo Prize(int id, int num) { return G(10, id, num); }
        static List<GoodsInfo> L(params GoodsInfo[] goods) { return new List<GoodsInfo>(goods); }
        static Tier T(int from, int to, int number, int extra, params GoodsInfo[] goods) { return new Tier { From = from, To = to, Number = number, Extra = extra, Goods = L(goods) }; }

        /// <summary>Every event runs from a day before the server started to 30 days after that; the PVP season (type 2) then rolls on (Server.Season).</summary>
        public static readonly List<Active> Actives = new List<Active>
        {
            new Active { Id = 101, Type = (int)EnmActiveType.EnmActiveCollect, Pos = 1, Label = 1, Name = "收集兑换", Rule = "关卡中收集材料兑换奖励" },
            new Active { Id = 102, Type = (int)EnmActiveType.EnmActivePvpRank, Pos = 2, Label = 2, Name = "竞技排行", Rule = "活动结束时按竞技积分排名发放奖励" },
            new Active { Id = 103, Type = (int)EnmActiveType.EnmActivePackage, Pos = 3, Label = 0, Name = "关卡礼包", Rule = "通关即可抽取礼包" },
            new Active { Id = 104, Type = (int)EnmActiveType.EnmOnlineReward, Pos = 4, Label = 1, Name = "在线奖励", Rule = "活动期间登录领取" },
            new Active { Id = 105, Type = (int)EnmActiveType.EnmTreasure, Pos = 5, Label = 0, Name = "一番寻宝", Rule = "累计补给箱开启宝箱" },
            new Active { Id = 106, Type = (int)EnmActiveType.EnmGunLuckDraw, Pos = 6, Label = 3, Name = "购枪抽奖", Rule = "购买礼包参与抽奖" },
            new Active { Id = 107, Type = (int)EnmActiveType.EnmDraw, Pos = 7, Label = 1, Name = "幸运抽奖", Rule = "消耗钥匙抽奖" },
            new Active { Id = 108, Type = (int)EnmActiveType.EnmCheckin, Pos = 8, Label = 0, Name = "七日签到", Rule = "每天签到领取一份奖励" },
            new Active { Id = 109, Type = (int)EnmActiveType.EnmActiveInvestment, Pos = 9, Label = 2, Name = "钻石投资", Rule = "投入钻石，最高翻倍返还" },
            new Active { Id = 110, Type = (int)EnmActiveType.EnmActiveTypeRecharge, Pos = 10, Label = 2, Name = "累计充值", Rule = "活动期间累计充值领取奖励" },
            new Active { Id = 111, Type = (int)EnmActiveType.EnmActiveTypeCoolSummer, Pos = 11, Label = 1, Name = "清凉一夏", Rule = "活动积分排名领取奖励" },
            new Active { Id = 112, Type = (int)EnmActiveType.EnmActiveTypeTimedChallengeHeadshot, Pos = 12, Label = 3, Name = "爆头挑战", Rule = "限时内完成爆头数" },
            new Active { Id = 113, Type = (int)EnmActiveType.EnmActiveTypeTimedChallengeKill, Pos = 13, Label = 3, Name = "击杀挑战", Rule = "限时内完成击杀数" },
            new Active { Id = 114, Type = (int)EnmActiveType.EnmActiveTypePvpRank, Pos = 14, Label = 2, Name = "竞技冲榜", Rule = "活动结束时按竞技积分排名发放奖励" },
        };

        /// <summary>Collect event: id, exchanges allowed, reward, and the materials each exchange costs.</summary>
        public static readonly List<Tier> Exchanges = new List<Tier>
        {
            T(1, 0, 5, 0, Diamond(20)),
            T(2, 0, 3, 0, Gold(5000)),
        };
        public static readonly List<GoodsInfo>[] ExchangeCosts = { L(Item(3001, 5)), L(Item(3001, 3), Item(3002, 3)) };
        /// <summary>The materials (id, goods type, level drop type) that levels drop for the collect event.</summary>
        public static readonly int[][] Elements = { new[] { 3001, 4, 1 }, new[] { 3002, 4, 2 } };

        /// <summary>Ranking rewards by place, for the PVP and the cool-summer rankings.</summary>
        public static readonly List<Tier> RankRewards = new List<Tier>
        {
            T(1, 1, 0, 0, Diamond(500)),
            T(2, 10, 0, 0, Diamond(200)),
            T(11, 100, 0, 0, Diamond(50)),
            T(101, int.MaxValue, 0, 0, Gold(2000)),
        };

        /// <summary>The daily grade rewards: the points of each grade (as the client's honor award screen splits them) and its goods (those of the client's PVPGradReward rows).</summary>
        public static readonly List<Tier> GradeRewards = new List<Tier>
        {
            T(0, 300, 0, 0, Gold(500)), T(301, 700, 0, 0, Diamond(20)), T(701, 1200, 0, 0, Gold(2000)),
            T(1201, 1950, 0, 0, Diamond(100), Gold(5000), Item(1001, 2)), T(1951, 2200, 0, 0, Diamond(300)), T(2201, int.MaxValue, 0, 0, G(7, 0, 1), Diamond(50)),
        };

        public static readonly List<GoodsInfo> LevelPackage = L(Gold(2000), Diamond(10), Item(2005, 1));
        public static readonly List<Tier> OnlineRewards = new List<Tier> { T(1, 0, 0, 0, Gold(500)), T(2, 0, 0, 0, Diamond(10)), T(3, 0, 0, 0, Gold(1000), Item(2005, 1)), T(4, 0, 0, 0, Prize(1, 1)) };

        /// <summary>Treasure boxes: reward id, supply boxes needed, package id; the package's name and contents.</summary>
        public static readonly List<Tier> Treasures = new List<Tier> { T(1, 5, 1, 1, Gold(3000), Diamond(20)), T(2, 10, 2, 1, Diamond(50), Item(3001, 5)) };
        public static readonly string[] TreasureNames = { "铜宝箱", "银宝箱" };

        public static readonly List<GoodsInfo> Jackpots = L(Gold(1000), Diamond(5), Item(3001, 2), Gold(3000), Diamond(20), Item(2005, 1), Gold(500), Diamond(50));
        public static readonly List<GoodsInfo> Checkins = L(Gold(500), Gold(800), Diamond(10), Gold(1200), Diamond(20), Item(2005, 2), Diamond(50));
        public static readonly List<Tier> Recharges = new List<Tier> { T(6, 0, 0, 0, Diamond(60)), T(30, 0, 0, 0, Diamond(300), Gold(5000), Item(1201, 10)), T(98, 0, 0, 0, Diamond(1000)) };

        /// <summary>Timed challenges: id, challenge type, target count, reward type (1: reach the target).</summary>
        public static readonly List<Tier> Challenges = new List<Tier>
        {
            T(1, (int)EnmActiveType.EnmActiveTypeTimedChallengeHeadshot, 10, 1, Diamond(20)),
            T(2, (int)EnmActiveType.EnmActiveTypeTimedChallengeHeadshot, 50, 1, Diamond(100)),
            T(3, (int)EnmActiveType.EnmActiveTypeTimedChallengeKill, 20, 1, Gold(2000)),
            T(4, (int)EnmActiveType.EnmActiveTypeTimedChallengeKill, 100, 1, Diamond(50)),
        };

        /// <summary>Honor shop: package id, price in honor, goods.</summary>
        public static readonly List<Tier> HonorShop = new List<Tier> { T(1, 100, 0, 0, Diamond(50)), T(2, 60, 0, 0, Gold(10000)), T(3, 40, 0, 0, Item(3001, 5)) };

        /// <summary>Close range daily boxes: order, kills needed, goods.</summary>
        public static readonly List<Tier> ScuffleBoxes = new List<Tier> { T(1, 10, 0, 0, Gold(1000)), T(2, 30, 0, 0, Diamond(20)), T(3, 60, 0, 0, Diamond(50)) };

        /// <summary>Newcomer gifts 1 to 4: seconds to wait after the previous one, goods.</summary>
        public static readonly List<Tier> NoviceGifts = new List<Tier> { T(1, 0, 0, 0, Gold(1000)), T(2, 300, 0, 0, Diamond(10)), T(3, 600, 0, 0, Diamond(20)), T(4, 1800, 0, 0, Gold(5000), Diamond(30)) };

        /// <summary>Pay points switched on (id, state): 82 is the mobile month card.</summary>
        public static readonly int[][] ChargingPoints = { new[] { 82, 1 } };

        public static readonly string[] Surnames = { "赵", "钱", "孙", "李", "周", "吴", "郑", "王", "冯", "陈" };
        public static readonly string[] MaleNames = { "子轩", "浩然", "宇航", "俊杰", "天佑", "志强", "铁柱", "雷霆" };
        public static readonly string[] FemaleNames = { "梓涵", "欣怡", "雨桐", "佳琪", "诗雨", "梦瑶", "晓月", "紫萱" };
        public static readonly string Notice = "欢迎来到战场！活动期间每日登录领取奖励。";
        /// <summary>The notice shows to players who have cleared this level (1-2).</summary>
        public const int NoticeLevel = 110102;
    }
}
