// Stand-in for the game server's logic: decodes a packet (MsgHead, length-prefixed, then the
// body), runs the handler of its command code and encodes the reply under the code plus one. The
// state is one player's, as one server serves one client: the role created, its uploaded scores
// and fight results (which make the rankings, together with the robots of its matches), honor,
// claims, enrolment and event progress, with the season's start and the gift codes used. Given a
// file, the server reads that state back from it at start and writes it there after each request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using ProtoBuf;
using rallario;

namespace GameServer
{
    public class Server
    {
        class Entry
        {
            public string Name;
            public int Score, Wave, Fights, Wins, Mvps;
        }

        readonly Dictionary<int, Func<Stream, IExtensible>> handlers = new Dictionary<int, Func<Stream, IExtensible>>();
        readonly Dictionary<string, string> cdkeys;
        readonly bool log;
        readonly string file;
        readonly HashSet<string> usedCdkeys = new HashSet<string>();
        readonly Random random = new Random(1);
        readonly uint start = Now - 86400;
        uint nextUid = 10001;

        // The player: the role and what it has done.
        RoleData role;
        CheatInfo cheat;
        readonly Dictionary<int, Dictionary<string, Entry>> ranks = new Dictionary<int, Dictionary<string, Entry>>();
        int honor, fightType, scuffleKills, scuffleDay, enrolWay, enrolNum, tapTotal, tapWins;
        bool enrolled;
        uint scoreRewardTime;
        readonly HashSet<string> claims = new HashSet<string>();
        readonly Dictionary<int, int> exchangesLeft = new Dictionary<int, int>();
        int investJoins;
        readonly List<CSUploadUserPhoneReq> phones = new List<CSUploadUserPhoneReq>();

        /// <summary>Seconds the server's clock runs ahead of this machine's (a test moves it on).</summary>
        public static uint Ahead;
        static uint Now { get { return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds() + Ahead; } }
        uint End { get { return start + 31 * 86400; } }
        static int Today { get { return (int)(Now / 86400); } }
        /// <summary>The PVP season (type 2) rolls on at its end: season n (the first is 0) runs n times End - start later and is ranked as the event's id plus n.</summary>
        uint Season { get { return Now <= start ? 0 : (Now - start) / (End - start); } }

        /// <summary>The fields that are not state: the handlers, what the server is given and its random source.</summary>
        static readonly string[] NotKept = { nameof(handlers), nameof(cdkeys), nameof(log), nameof(file), nameof(random) };
        static readonly JsonSerializerOptions Json = new JsonSerializerOptions { IncludeFields = true };

        public Server(Dictionary<string, string> cdkeys, bool log, string file = null)
        {
            this.cdkeys = cdkeys;
            this.log = log;
            this.file = file;
            if (file != null && File.Exists(file)) Load();
            On<CSRandNameReq>(CSCmdType.CS_RAND_NAME_REQ, RandName);
            On<CSCreateRoleReq>(CSCmdType.CS_CREATE_ROLE_REQ, CreateRole);
            On<CSUploadScoreReq>(CSCmdType.CS_UPLOAD_SCORE_REQ, UploadScore);
            On<CSQueryRankReq>(CSCmdType.CS_QUERY_RANK_REQ, QueryRank);
            On<CSMatchReq>(CSCmdType.CS_MATCH_REQ, Match);
            On<CSEnterFightReq>(CSCmdType.CS_ENTER_FIGHT_REQ, EnterFight);
            On<CSEndFightReq>(CSCmdType.CS_END_FIGHT_REQ, EndFight);
            On<GetServerTimeReq>(CSCmdType.GET_SERVER_TIME_REQ, r => new GetServerTimeRes { cur_timestamp_ins = Now });
            On<UploadRoleReq>(CSCmdType.UPLOAD_ROLE_REQ, UploadRole);
            On<CSGetPlayerDataReq>(CSCmdType.CS_GET_PLAYER_DATA_REQ, PlayerData);
            On<CSGetScoreRewardReq>(CSCmdType.CS_GET_SCORE_REWARD_REQ, ScoreReward);
            On<CSBuyGoodsReq>(CSCmdType.CS_BUY_GOODS_REQ, BuyGoods);
            On<CSQueryShopReq>(CSCmdType.CS_QUERY_SHOP_REQ, QueryShop);
            On<CSQueryRewardStateReq>(CSCmdType.CS_QUERY_REWARD_STATE_REQ, r => new CSQueryRewardStateRes { is_receive = scoreRewardTime / 86400 == Today, receive_timestamp = (int)scoreRewardTime });
            On<CSGetNoticeReq>(CSCmdType.CS_GET_NOTICE_REQ, Notice);
            On<CSGetActiveInfoReq>(CSCmdType.CS_GET_ACTIVEINFO_REQ, ActiveInfo);
            On<CSUploadUserPhoneReq>(CSCmdType.CS_UPLOAD_USER_PHONE_REQ, UploadPhone);
            On<CSGetActiveRewardReq>(CSCmdType.CS_GET_ACTIVE_REWARD_REQ, ActiveReward);
            On<CSPackageLuckDrawReq>(CSCmdType.CS_PACKAGE_LUCK_DRAW_REQ, PackageLuckDraw);
            On<CSGetActiveCenterReq>(CSCmdType.CS_GET_ACTIVE_CENTER_REQ, ActiveCenter);
            On<CSExchangeAwardReq>(CSCmdType.CS_EXCHANGE_AWARD_REQ, ExchangeAward);
            On<CSGetSeverPackageReq>(CSCmdType.CS_GET_SEVER_PACKAGE_REQ, SeverPackage);
            On<CSOpenSeverPackageReq>(CSCmdType.CS_OPEN_SEVER_PACKAGE_REQ, OpenSeverPackage);
            On<CSScuffleDailyRewardReq>(CSCmdType.CS_SCUFFLE_DAILY_REWARD_REQ, ScuffleDailyReward);
            On<CSQueryMyRankReq>(CSCmdType.CS_QUERY_MYRANK_REQ, QueryMyRank);
            On<CSQueryScuffleBoxReq>(CSCmdType.CS_QUERY_SCUFFLE_BOX_REQ, ScuffleBox);
            On<CSQueryNovicePackageReq>(CSCmdType.CS_QUERY_NOVICE_PACKAGE_REQ, NovicePackage);
            On<CSDrawReq>(CSCmdType.CS_LUCK_DRAW_REQ, LuckDraw);
            On<CSDoubletapQueryReq>(CSCmdType.CS_DOUBLETAP_QUERY_REQ, r => new CSDoubletapQueryRes { is_enrol = enrolled, enrol_num = enrolNum, total_num = tapTotal, win_num = tapWins, enrol_way = enrolWay });
            On<CSDoubletapEnrolReq>(CSCmdType.CS_DOUBLETAP_ENROL_REQ, Enrol);
            On<CSGetDoubletapRecordReq>(CSCmdType.CS_GET_DOUBLETAP_RECORD_REQ, r => new CSGetDoubletapRecordRes { is_enrol = enrolled, total_num = tapTotal, win_num = tapWins });
            On<CSDoubletapEndFightReq>(CSCmdType.CS_DOUBLETAP_END_FIGHT_REQ, DoubletapEndFight);
            On<CSGetInvestmentRewardReq>(CSCmdType.CS_GET_INVESTMENT_REWARD_REQ, InvestmentReward);
            On<CSGetChargingPointReq>(CSCmdType.CS_GET_CHARGING_POINT_REQ, ChargingPoint);
        }

        void On<T>(CSCmdType code, Func<T, IExtensible> handler)
        {
            handlers[(int)code] = stream => handler(Serializer.Deserialize<T>(stream));
        }

        /// <summary>The reply packet, or null for a code this server does not serve.</summary>
        public byte[] Answer(byte[] packet)
        {
            var stream = new MemoryStream(packet);
            MsgHead head = Serializer.DeserializeWithLengthPrefix<MsgHead>(stream, PrefixStyle.Base128);
            Func<Stream, IExtensible> handler;
            if (head == null || !handlers.TryGetValue(head.cmd, out handler)) return null;
            IExtensible body = handler(stream);
            Save();
            if (log) Console.WriteLine("{0} -> {1} {2}", (CSCmdType)head.cmd, (CSCmdType)(head.cmd + 1), RetCodeOf(body));
            var reply = new MemoryStream();
            Serializer.SerializeWithLengthPrefix(reply, new MsgHead { cmd = head.cmd + 1, timestamp = Now }, PrefixStyle.Base128);
            Serializer.NonGeneric.Serialize(reply, body);
            return reply.ToArray();
        }

        /// <summary>The state: every field of the server but those NotKept.</summary>
        IEnumerable<FieldInfo> State()
        {
            return GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => !NotKept.Contains(f.Name));
        }

        /// <summary>Writes the state to the file, as a JSON object of the fields by name.</summary>
        void Save()
        {
            if (file == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllText(file, JsonSerializer.Serialize(State().ToDictionary(f => f.Name, f => f.GetValue(this)), Json));
        }

        void Load()
        {
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                foreach (FieldInfo f in State())
                {
                    JsonElement value;
                    if (doc.RootElement.TryGetProperty(f.Name, out value)) f.SetValue(this, value.Deserialize(f.FieldType, Json));
                }
        }

        static object RetCodeOf(IExtensible body)
        {
            var property = body.GetType().GetProperty("RetCode") ?? body.GetType().GetProperty("status");
            return property == null ? null : property.GetValue(body);
        }

        static int Code(RetCode code) { return (int)code; }

        // ---- role ----

        IExtensible RandName(CSRandNameReq req)
        {
            string[] given = req.Sex == 0 ? Catalog.FemaleNames : Catalog.MaleNames;
            string name;
            do name = Catalog.Surnames[random.Next(Catalog.Surnames.Length)] + given[random.Next(given.Length)];
            while (role != null && role.Name == name);
            return new CSRandNameRes { Name = name };
        }

        IExtensible CreateRole(CSCreateRoleReq req)
        {
            string name = (req.Name ?? "").Trim();
            if (name.Length == 0 || name.Length > 12) return new CSCreateRoleRes { RetCode = Code(RetCode.EnmParmError) };
            if (role != null) foreach (var rank in ranks.Values) rank.Remove(role.Name);
            role = new RoleData { Uid = nextUid++, Name = name };
            honor = 0;
            return new CSCreateRoleRes { RoleData = new RoleData { Uid = role.Uid, Name = role.Name } };
        }

        IExtensible UploadRole(UploadRoleReq req)
        {
            if (role == null) return new UploadRoleRes { RetCode = Code(RetCode.EnmUnregistered) };
            if (req.cheat_info == null) return new UploadRoleRes { RetCode = Code(RetCode.EnmParmError) };
            // What a role has spent never shrinks.
            if (cheat != null && (req.cheat_info.consume_diamond < cheat.consume_diamond || req.cheat_info.consume_gold < cheat.consume_gold))
                return new UploadRoleRes { RetCode = Code(RetCode.EnmScoreAbnormal) };
            cheat = req.cheat_info;
            return new UploadRoleRes();
        }

        IExtensible PlayerData(CSGetPlayerDataReq req)
        {
            var res = new CSGetPlayerDataRes();
            foreach (CSGetPlayerDataReq.DataType type in req.data_type)
                res.data_list.Add(new CSGetPlayerDataRes.DataInfo { DataID = (int)type, DataNum = honor });
            return res;
        }

        // ---- ranks and fights ----

        Dictionary<string, Entry> Rank(int type)
        {
            Dictionary<string, Entry> rank;
            if (!ranks.TryGetValue(type, out rank)) ranks[type] = rank = new Dictionary<string, Entry>();
            return rank;
        }

        Entry Mine(int type)
        {
            Entry entry;
            if (!Rank(type).TryGetValue(role.Name, out entry)) Rank(type)[role.Name] = entry = new Entry { Name = role.Name };
            return entry;
        }

        List<Entry> Sorted(int type)
        {
            return Rank(type).Values.OrderByDescending(e => e.Score).ThenBy(e => e.Name, StringComparer.Ordinal).ToList();
        }

        RankInfo Row(List<Entry> sorted, Entry e)
        {
            var info = new RankInfo { name = e.Name, rank = sorted.IndexOf(e) + 1, score = e.Score };
            if (e.Wave > 0) info.wave_num = e.Wave;
            if (e.Fights > 0) { info.fight_num = e.Fights; info.win_rate = e.Wins * 100 / e.Fights; info.mvp_num = e.Mvps; }
            return info;
        }

        /// <summary>The player's own row; unranked (rank 0) before the role has a score there.</summary>
        RankInfo MyRow(int type)
        {
            Entry e;
            if (role != null && Rank(type).TryGetValue(role.Name, out e)) return Row(Sorted(type), e);
            return new RankInfo { name = role != null ? role.Name : "", rank = 0, score = 0 };
        }

        IExtensible UploadScore(CSUploadScoreReq req)
        {
            if (role == null) return new CSUploadScoreRes { RetCode = Code(RetCode.EnmUnregistered) };
            if (req.rank_type <= 0 || req.rank_type >= (int)EnmRankType.EnmRankMax) return new CSUploadScoreRes { RetCode = Code(RetCode.EnmParmError) };
            if (req.score < 0) return new CSUploadScoreRes { RetCode = Code(RetCode.EnmScoreAbnormal) };
            Entry mine = Mine(req.rank_type);
            if (req.score >= mine.Score) { mine.Score = req.score; mine.Wave = req.wave_num; }
            return new CSUploadScoreRes();
        }

        IExtensible QueryRank(CSQueryRankReq req)
        {
            var res = new CSQueryRankRes { rank_type = req.rank_type, my_rank = MyRow(req.rank_type) };
            if (req.start < 1 || req.end < req.start) { res.RetCode = Code(RetCode.EnmParmError); return res; }
            List<Entry> sorted = Sorted(req.rank_type);
            for (int i = req.start - 1; i < req.end && i < sorted.Count; i++) res.query_rank_list.Add(Row(sorted, sorted[i]));
            return res;
        }

        IExtensible QueryMyRank(CSQueryMyRankReq req)
        {
            var res = new CSQueryMyRankRes();
            foreach (int type in req.rank_type) res.my_rank_info.Add(new CSQueryMyRankRes.MyRankInfo { rank_type = type, rank_info = MyRow(type) });
            return res;
        }

        /// <summary>
        /// Robots like the player: its level and hp, a damage near its attack and points near its
        /// own; they join the ranking of the mode. Points: 4 on the player's side, 5 against; close
        /// range and Gun King: 5 on their own.
        /// </summary>
        IExtensible Match(CSMatchReq req)
        {
            if (role == null) return new CSMatchRes { RetCode = Code(RetCode.EnmUnregistered), match_type = req.match_type };
            if (req.match_type == (int)EnmPvpType.EnmDoubletap && !enrolled) return new CSMatchRes { RetCode = Code(RetCode.EnmNotParticipateIn), match_type = req.match_type };
            if (req.match_type < (int)EnmPvpType.EnmPvp || req.match_type > (int)EnmPvpType.EnmDoubletap) return new CSMatchRes { RetCode = Code(RetCode.EnmParmError), match_type = req.match_type };
            var res = new CSMatchRes { match_type = req.match_type };
            int rankType = req.match_type == (int)EnmPvpType.EnmScufflePvp ? (int)EnmRankType.EnmRankScuffle : (int)EnmRankType.EnmRankPvp;
            int points = MyRow(rankType).score;
            for (int i = 0; i < (req.match_type == (int)EnmPvpType.EnmPvp ? 9 : 5); i++)
            {
                string name;
                do name = Catalog.Surnames[random.Next(Catalog.Surnames.Length)] + Catalog.MaleNames[random.Next(Catalog.MaleNames.Length)];
                while (name == role.Name || res.bandit_ai_data_list.Concat(res.police_ai_data_list).Concat(res.general_ai_data_list).Any(a => a.name == name));
                Entry robot;
                if (!Rank(rankType).TryGetValue(name, out robot)) Rank(rankType)[name] = robot = new Entry { Name = name, Score = Math.Max(0, points + random.Next(-50, 51)) };
                var ai = new AIData { name = name, score = robot.Score, hp = req.role_hp, damage = req.role_attack * random.Next(80, 111) / 100, level = req.role_level, ai_id = 1 };
                if (req.match_type == (int)EnmPvpType.EnmDoubletap) res.general_ai_data_list.Add(ai);
                else if (i % 2 == 0) res.bandit_ai_data_list.Add(ai);
                else res.police_ai_data_list.Add(ai);
            }
            // Nine robots split 5 bandits to 4 police, so the player joins the police.
            if (req.match_type == (int)EnmPvpType.EnmPvp) res.role_camp = 1;
            return res;
        }

        IExtensible EnterFight(CSEnterFightReq req)
        {
            if (role == null) return new CSEnterFightRes { RetCode = Code(RetCode.EnmUnregistered) };
            fightType = req.type;
            return new CSEnterFightRes();
        }

        /// <summary>Ends the fight entered last. A win gives 20 points and one per kill, an MVP 5 more, a loss costs 10; type 2 is close range, whose score is the kills (the melee rank counts kills). Honor: 60 a win, 40 a loss (the price of the cheapest honor package).</summary>
        IExtensible EndFight(CSEndFightReq req)
        {
            if (role == null) return new CSEndFightRes { RetCode = Code(RetCode.EnmUnregistered), is_victory = req.is_victory };
            if (fightType == 0) return new CSEndFightRes { RetCode = Code(RetCode.EnmConditionFaild), is_victory = req.is_victory };
            Entry mine = Mine(req.type == 2 ? (int)EnmRankType.EnmRankScuffle : (int)EnmRankType.EnmRankPvp);
            int score = req.is_victory ? 20 + req.kill_num : -10;
            if (req.is_mvp) score += 5;
            if (req.type == 2) score = req.kill_num;
            score = Math.Max(score, -mine.Score);
            mine.Score += score;
            mine.Fights++;
            if (req.is_victory) mine.Wins++;
            if (req.is_mvp) mine.Mvps++;
            honor += req.is_victory ? 60 : 40;
            if (req.type == 2)
            {
                if (scuffleDay != Today) { scuffleDay = Today; scuffleKills = 0; claims.RemoveWhere(c => c.StartsWith("box")); }
                scuffleKills += req.kill_num;
            }
            fightType = 0;
            return new CSEndFightRes { is_victory = req.is_victory, score = score, total_score = mine.Score };
        }

        static List<GoodsInfo> RewardOf(List<Tier> tiers, int place)
        {
            Tier tier = tiers.FirstOrDefault(t => place >= t.From && place <= t.To);
            return tier == null ? new List<GoodsInfo>() : tier.Goods;
        }

        /// <summary>The daily points reward, by the grade of the player's PVP points.</summary>
        IExtensible ScoreReward(CSGetScoreRewardReq req)
        {
            if (role == null) return new CSGetScoreRewardRes { RetCode = Code(RetCode.EnmUnregistered) };
            RankInfo mine = MyRow((int)EnmRankType.EnmRankPvp);
            if (mine.rank == 0) return new CSGetScoreRewardRes { RetCode = Code(RetCode.EnmConditionFaild) };
            if (scoreRewardTime / 86400 == Today) return new CSGetScoreRewardRes { RetCode = Code(RetCode.EnmRepeatGet) };
            scoreRewardTime = Now;
            var res = new CSGetScoreRewardRes();
            foreach (GoodsInfo g in RewardOf(Catalog.GradeRewards, mine.score))
                res.goods_info_list.Add(new CSGetScoreRewardRes.GoodsInfo { goods_id = g.goods_id, goods_type = g.goods_type, goods_num = g.goods_num });
            return res;
        }

        IExtensible QueryShop(CSQueryShopReq req)
        {
            var res = new CSQueryShopRes();
            foreach (Tier t in Catalog.HonorShop)
                if (req.packge_id == 0 || req.packge_id == t.From)
                    res.packge_list.Add(new PackgeInfo { id = t.From, goods_id = t.Goods[0].goods_id, goods_num = t.Goods[0].goods_num, goods_type = t.Goods[0].goods_type, price = t.To });
            return res;
        }

        IExtensible BuyGoods(CSBuyGoodsReq req)
        {
            Tier t = Catalog.HonorShop.FirstOrDefault(p => p.From == req.packge_id);
            if (t == null) return new CSBuyGoodsRes { RetCode = Code(RetCode.EnmParmError) };
            if (role == null) return new CSBuyGoodsRes { RetCode = Code(RetCode.EnmUnregistered) };
            if (honor < t.To) return new CSBuyGoodsRes { RetCode = Code(RetCode.EnmHonorNotEnough), remaining_honor_num = honor };
            honor -= t.To;
            var res = new CSBuyGoodsRes { remaining_honor_num = honor };
            foreach (GoodsInfo g in t.Goods) res.goods_info_list.Add(new CSBuyGoodsRes.GoodsInfo { goods_id = g.goods_id, goods_type = g.goods_type, goods_num = g.goods_num });
            return res;
        }

        IExtensible ScuffleBox(CSQueryScuffleBoxReq req)
        {
            var res = new CSQueryScuffleBoxRes();
            foreach (Tier t in Catalog.ScuffleBoxes)
            {
                var box = new CSQueryScuffleBoxRes.BoxInfo { box_order = t.From, kill_num = t.To, state = scuffleDay == Today && claims.Contains("box" + t.From) ? 1 : 0 };
                foreach (GoodsInfo g in t.Goods) box.goods_info_list.Add(new CSQueryScuffleBoxRes.GoodsInfo { goods_id = g.goods_id, goods_type = g.goods_type, goods_num = g.goods_num });
                res.box_info_list.Add(box);
            }
            return res;
        }

        IExtensible ScuffleDailyReward(CSScuffleDailyRewardReq req)
        {
            Tier t = Catalog.ScuffleBoxes.FirstOrDefault(b => b.From == req.box_order);
            if (t == null) return new CSScuffleDailyRewardRes { RetCode = Code(RetCode.EnmParmError) };
            if (scuffleDay != Today || scuffleKills < t.To) return new CSScuffleDailyRewardRes { RetCode = Code(RetCode.EnmConditionFaild) };
            if (!claims.Add("box" + t.From)) return new CSScuffleDailyRewardRes { RetCode = Code(RetCode.EnmRepeatGet) };
            var res = new CSScuffleDailyRewardRes();
            foreach (GoodsInfo g in t.Goods) res.goods_info_list.Add(new CSScuffleDailyRewardRes.GoodsInfo { goods_id = g.goods_id, goods_type = g.goods_type, goods_num = g.goods_num });
            return res;
        }

        // ---- Gun King ----

        IExtensible Enrol(CSDoubletapEnrolReq req)
        {
            if (role == null) return new CSDoubletapEnrolRes { RetCode = Code(RetCode.EnmUnregistered) };
            if (!req.enrol || req.enrol_way < 1 || req.enrol_way > 3) return new CSDoubletapEnrolRes { RetCode = Code(RetCode.EnmParmError) };
            if (enrolled) return new CSDoubletapEnrolRes { RetCode = Code(RetCode.EnmRepeatGet) };
            enrolled = true;
            enrolWay = req.enrol_way;
            tapTotal = tapWins = 0;
            enrolNum++;
            return new CSDoubletapEnrolRes();
        }

        /// <summary>A run ends at 3 losses or 10 wins and pays by its wins, more for a paid enrolment.</summary>
        IExtensible DoubletapEndFight(CSDoubletapEndFightReq req)
        {
            if (!enrolled) return new CSDoubletapEndFightRes { RetCode = Code(RetCode.EnmNotParticipateIn), is_victory = req.is_victory };
            tapTotal++;
            if (req.is_victory) tapWins++;
            var res = new CSDoubletapEndFightRes { is_victory = req.is_victory, total_num = tapTotal, win_num = tapWins, enrol_way = enrolWay };
            if (tapTotal - tapWins >= 3 || tapWins >= 10)
            {
                enrolled = false;
                res.reward = new DoubletapReward { gold_num = tapWins * 500 * enrolWay, diamond_num = tapWins * 5 * (enrolWay - 1) };
            }
            return res;
        }

        // ---- events ----

        Active ActiveOf(int type, int id)
        {
            return Catalog.Actives.FirstOrDefault(a => a.Type == type && (id == 0 || a.Id == id));
        }

        IExtensible ActiveCenter(CSGetActiveCenterReq req)
        {
            var res = new CSGetActiveCenterRes();
            foreach (Active a in Catalog.Actives)
                res.active_info_list.Add(new CSGetActiveCenterRes.ActiveInfo { id = a.Id, type = a.Type, name = a.Name, pos = a.Pos, start_timestamp = (int)start, end_timestamp = (int)End, label_type = a.Label, rule = a.Rule });
            foreach (int[] e in Catalog.Elements)
                res.element_info.Add(new CSGetActiveCenterRes.CollectElementInfo { id = e[0], type = e[1], level_drop_type = e[2] });
            return res;
        }

        IExtensible Notice(CSGetNoticeReq req)
        {
            var res = new CSGetNoticeRes();
            res.notice_info_list.Add(new NoticeInfo { id = 1, content = Catalog.Notice, level_condition = Catalog.NoticeLevel, start_timestamp = (int)start, end_timestamp = (int)End });
            return res;
        }

        PvpRankActiveInfo RankActive(Active a)
        {
            uint n = a.Type == (int)EnmActiveType.EnmActivePvpRank ? Season : 0, length = End - start;
            var info = new PvpRankActiveInfo { state = 2, rank_id = a.Id + (int)n, start_time_stamp = start + n * length, end_time_stamp = End + n * length, rule = a.Rule, reward_rule = "按排名发放奖励" };
            foreach (Tier t in Catalog.RankRewards)
            {
                var tier = new PvpRankActiveInfo.RewardInfo { start_num = t.From, end_num = t.To };
                tier.goods_list.AddRange(t.Goods);
                info.reward_info.Add(tier);
            }
            return info;
        }

        /// <summary>State 2 while an event runs; an event this server does not run reads as ended (3).</summary>
        IExtensible ActiveInfo(CSGetActiveInfoReq req)
        {
            var res = new CSGetActiveInfoRes { active_type = req.active_type, state = 3 };
            Active a = ActiveOf(req.active_type, req.active_id);
            if (a == null || Now <= start || Now >= End && a.Type != (int)EnmActiveType.EnmActivePvpRank) return res;
            res.state = 2;
            switch ((EnmActiveType)a.Type)
            {
                case EnmActiveType.EnmActiveCollect:
                    res.colle_active_info = new CollectActiveInfo { active_id = a.Id };
                    for (int i = 0; i < Catalog.Exchanges.Count; i++)
                    {
                        Tier t = Catalog.Exchanges[i];
                        var x = new CollectActiveInfo.ExchangeInfo { id = t.From, total_exchange_num = t.Number, rest_exchange_num = ExchangesLeft(t) };
                        x.goods_list.AddRange(t.Goods);
                        x.cost_element_list.AddRange(Catalog.ExchangeCosts[i]);
                        res.colle_active_info.exchange_info.Add(x);
                    }
                    break;
                case EnmActiveType.EnmActivePvpRank:
                case EnmActiveType.EnmActiveTypePvpRank:
                case EnmActiveType.EnmActiveTypeCoolSummer:
                    res.pvp_rank_info = RankActive(a);
                    break;
                case EnmActiveType.EnmActivePackage:
                    res.packge_active = new PackgeActiveInfo { state = 2, packge_id = 1, package_name = a.Name, grade = 1, level = 1, desc = a.Rule };
                    res.packge_active.goods_list.AddRange(Catalog.LevelPackage);
                    break;
                case EnmActiveType.EnmOnlineReward:
                    res.online_reward_info = new OnlineRewardActiveInfo { active_id = a.Id };
                    foreach (Tier t in Catalog.OnlineRewards)
                    {
                        var r = new OnlineRewardActiveInfo.RewardInfo { id = t.From, start_timestamp = (int)start, end_timestamp = (int)End };
                        r.reward_list.AddRange(t.Goods);
                        res.online_reward_info.reward_info_list.Add(r);
                    }
                    break;
                case EnmActiveType.EnmTreasure:
                    res.treasure_info = new TreasureActiveInfo { active_id = a.Id };
                    foreach (Tier t in Catalog.Treasures)
                        res.treasure_info.package_info_list.Add(new TreasureActiveInfo.PackageInfo { reward_id = t.From, cost_box_num = t.To, package_id = t.Number, package_type = t.Extra });
                    break;
                case EnmActiveType.EnmGunLuckDraw:
                    res.gun_luck_draw_info = new GunLuckDrawActiveInfo { active_id = a.Id, start_timestamp = (int)start, end_timestamp = (int)End, content = a.Rule, reward = "冰煞枪礼包抽奖" };
                    break;
                case EnmActiveType.EnmDraw:
                    res.draw_info = new DrawInfo { active_id = a.Id, start_time_stamp = start, end_time_stamp = End, rule = a.Rule };
                    for (int i = 0; i < Catalog.Jackpots.Count; i++)
                    {
                        GoodsInfo g = Catalog.Jackpots[i];
                        res.draw_info.jockpots_list.Add(new JackpotGoodsInfo { grid_id = i + 1, goods_id = g.goods_id, goods_type = g.goods_type, goods_num = g.goods_num });
                    }
                    break;
                case EnmActiveType.EnmCheckin:
                    res.checkin_info = new CheckinInfo { active_id = a.Id, start_time_stamp = start, end_time_stamp = End, rule = a.Rule };
                    for (int i = 0; i < Catalog.Checkins.Count; i++)
                    {
                        var day = new CheckinGoodsInfo { days = i + 1 };
                        day.goods_info_list.Add(Catalog.Checkins[i]);
                        res.checkin_info.checkin_goods_info_list.Add(day);
                    }
                    break;
                case EnmActiveType.EnmActiveInvestment:
                    res.investment_info = new InvestmentInfo { active_id = a.Id, state = 2 };
                    for (int i = 1; i <= 14; i++) res.investment_info.reward_list.Add(Invest(i));
                    break;
                case EnmActiveType.EnmActiveTypeRecharge:
                    res.recharge_info = new RechargeActiveInfo { active_id = a.Id };
                    foreach (Tier t in Catalog.Recharges)
                    {
                        var r = new RechargeRewardInfo { money = t.From };
                        foreach (GoodsInfo g in t.Goods) r.goods_list.Add(new RechargeRewardInfo.GoodsInfo { goods_id = g.goods_id, goods_type = g.goods_type, goods_num = g.goods_num });
                        res.recharge_info.reward_list.Add(r);
                    }
                    break;
                case EnmActiveType.EnmActiveTypeTimedChallengeHeadshot:
                case EnmActiveType.EnmActiveTypeTimedChallengeKill:
                    res.timed_challenge_info = new TimedChallengeActiveInfo { active_id = a.Id };
                    foreach (Tier t in Catalog.Challenges.Where(c => c.To == a.Type))
                        res.timed_challenge_info.timed_challenge_reward_list.Add(new TimedChallengeRewardInfo { challenge_id = t.From, challenge_type = t.To, number = t.Number, reward_type = t.Extra, goods_id = t.Goods[0].goods_id, goods_type = t.Goods[0].goods_type, goods_num = t.Goods[0].goods_num });
                    break;
            }
            return res;
        }

        int ExchangesLeft(Tier t)
        {
            int left;
            return exchangesLeft.TryGetValue(t.From, out left) ? left : t.Number;
        }

        /// <summary>The n-th investment: costs 50n diamonds, pays back up to 100n, after 6(n - 1) yuan spent.</summary>
        static InvestmentRewardInfo Invest(int n)
        {
            return new InvestmentRewardInfo { join_times = n, cost = 50 * n, highest_reward = 100 * n, condition = 6 * (n - 1) };
        }

        IExtensible ExchangeAward(CSExchangeAwardReq req)
        {
            var res = new CSExchangeAwardRes();
            Active a = ActiveOf(req.active_type, req.active_id);
            if (a == null) { res.RetCode = Code(RetCode.EnmActiveEnd); return res; }
            if (a.Type == (int)EnmActiveType.EnmOnlineReward)
            {
                Tier reward = Catalog.OnlineRewards.FirstOrDefault(t => t.From == req.reward_id);
                if (reward == null) res.RetCode = Code(RetCode.EnmParmError);
                else if (!claims.Add("online" + reward.From)) res.RetCode = Code(RetCode.EnmRepeatGet);
                else res.exchange_goods_list.AddRange(reward.Goods);
                return res;
            }
            int i = Catalog.Exchanges.FindIndex(t => t.From == req.reward_id);
            if (a.Type != (int)EnmActiveType.EnmActiveCollect || i < 0) { res.RetCode = Code(RetCode.EnmParmError); return res; }
            Tier x = Catalog.Exchanges[i];
            res.total_exchange_num = x.Number;
            res.rest_exchange_num = ExchangesLeft(x);
            if (res.rest_exchange_num == 0) { res.RetCode = Code(RetCode.EnmAwardMax); return res; }
            foreach (GoodsInfo cost in Catalog.ExchangeCosts[i])
                if (req.owned_goods_list.Where(g => g.goods_type == cost.goods_type && g.goods_id == cost.goods_id).Sum(g => g.goods_num) < cost.goods_num)
                {
                    res.RetCode = Code(RetCode.EnmConditionFaild);
                    return res;
                }
            exchangesLeft[x.From] = --res.rest_exchange_num;
            res.exchange_goods_list.AddRange(x.Goods);
            return res;
        }

        /// <summary>The reward of the player's place in the event's ranking (PVP points, or the cool-summer scores), once.</summary>
        IExtensible ActiveReward(CSGetActiveRewardReq req)
        {
            var res = new CSGetActiveRewardRes();
            bool seasons = req.active_type == (int)EnmActiveType.EnmActivePvpRank;
            Active a = ActiveOf(req.active_type, seasons ? 0 : req.active_id);
            if (a == null || (a.Type != (int)EnmActiveType.EnmActivePvpRank && a.Type != (int)EnmActiveType.EnmActiveTypePvpRank && a.Type != (int)EnmActiveType.EnmActiveTypeCoolSummer))
            {
                res.RetCode = Code(RetCode.EnmParmError);
                return res;
            }
            // A PVP season is named by its rank id; one that has not begun has no reward.
            uint n = seasons && req.active_id != 0 ? (uint)(req.active_id - a.Id) : 0, length = End - start;
            if (n > Season) { res.RetCode = Code(RetCode.EnmParmError); return res; }
            RankInfo mine = MyRow(a.Type == (int)EnmActiveType.EnmActiveTypeCoolSummer ? (int)EnmRankType.EnmRankTypeActive : (int)EnmRankType.EnmRankPvp);
            res.rank_num = mine.rank;
            res.score = mine.score;
            res.receive_reward_rule = "按排名发放奖励";
            res.start_date = DateTimeOffset.FromUnixTimeSeconds(start + n * length).ToString("yyyy-MM-dd");
            res.end_date = DateTimeOffset.FromUnixTimeSeconds(End + n * length).ToString("yyyy-MM-dd");
            if (role == null || mine.rank == 0) res.RetCode = Code(RetCode.EnmNotParticipateIn);
            else if (!claims.Add("active" + (a.Id + n))) res.RetCode = Code(RetCode.EnmRepeatGet);
            else res.reward_list.AddRange(RewardOf(Catalog.RankRewards, mine.rank));
            return res;
        }

        IExtensible PackageLuckDraw(CSPackageLuckDrawReq req)
        {
            var res = new CSPackageLuckDrawRes();
            res.reward_list.Add(Catalog.LevelPackage[random.Next(Catalog.LevelPackage.Count)]);
            return res;
        }

        IExtensible SeverPackage(CSGetSeverPackageReq req)
        {
            Tier t = Catalog.Treasures.FirstOrDefault(p => p.Number == req.package_id && p.Extra == req.package_type);
            if (t == null) return new CSGetSeverPackageRes { RetCode = Code(RetCode.EnmParmError) };
            var res = new CSGetSeverPackageRes { name = Catalog.TreasureNames[Catalog.Treasures.IndexOf(t)], desc = "累计" + t.To + "个补给箱开启" };
            res.goods_list.AddRange(t.Goods);
            return res;
        }

        IExtensible OpenSeverPackage(CSOpenSeverPackageReq req)
        {
            Tier t = Catalog.Treasures.FirstOrDefault(p => p.Number == req.package_id && p.Extra == req.package_type);
            if (t == null) return new CSOpenSeverPackageRes { RetCode = Code(RetCode.EnmParmError) };
            if (!claims.Add("treasure" + t.From)) return new CSOpenSeverPackageRes { RetCode = Code(RetCode.EnmRepeatGet) };
            return new CSOpenSeverPackageRes { reward = t.Goods[random.Next(t.Goods.Count)] };
        }

        IExtensible NovicePackage(CSQueryNovicePackageReq req)
        {
            if (req.id < 1 || req.id > Catalog.NoviceGifts.Count) return new CSQueryNovicePackageRes { RetCode = Code(RetCode.EnmNovicePackageMax) };
            Tier gift = Catalog.NoviceGifts[req.id - 1];
            var res = new CSQueryNovicePackageRes { delay = gift.To, next_delay = req.id < Catalog.NoviceGifts.Count ? Catalog.NoviceGifts[req.id].To : 0 };
            res.goods_list.AddRange(gift.Goods);
            return res;
        }

        IExtensible LuckDraw(CSDrawReq req)
        {
            if (ActiveOf((int)EnmActiveType.EnmDraw, req.active_id) == null) return new CSDrawRes { status = Code(RetCode.EnmActiveEnd) };
            int grid = random.Next(Catalog.Jackpots.Count);
            GoodsInfo g = Catalog.Jackpots[grid];
            return new CSDrawRes { jockpot = new JackpotGoodsInfo { grid_id = grid + 1, goods_id = g.goods_id, goods_type = g.goods_type, goods_num = g.goods_num } };
        }

        IExtensible UploadPhone(CSUploadUserPhoneReq req)
        {
            string phone = req.phone_num ?? "";
            if (phone.Length < 5 || !phone.All(char.IsDigit)) return new CSUploadUserPhoneRes { RetCode = Code(RetCode.EnmParmError) };
            phones.Add(req);
            return new CSUploadUserPhoneRes();
        }

        /// <summary>Pays the next investment back with a random amount between its cost and its highest reward.</summary>
        IExtensible InvestmentReward(CSGetInvestmentRewardReq req)
        {
            if (ActiveOf((int)EnmActiveType.EnmActiveInvestment, req.active_id) == null) return new CSGetInvestmentRewardRes { RetCode = Code(RetCode.EnmActiveEnd), active_id = req.active_id };
            if (req.join_times <= investJoins) return new CSGetInvestmentRewardRes { RetCode = Code(RetCode.EnmRepeatGet), active_id = req.active_id };
            if (req.join_times != investJoins + 1 || req.join_times > 14) return new CSGetInvestmentRewardRes { RetCode = Code(RetCode.EnmParmError), active_id = req.active_id };
            investJoins++;
            InvestmentRewardInfo tier = Invest(req.join_times);
            return new CSGetInvestmentRewardRes { active_id = req.active_id, reward_number = random.Next(tier.cost, tier.highest_reward + 1) };
        }

        IExtensible ChargingPoint(CSGetChargingPointReq req)
        {
            var res = new CSGetChargingPointRes();
            foreach (int[] p in Catalog.ChargingPoints) res.charging_point_info_list.Add(new ChargingPointInfo { id = p[0], state = p[1] });
            return res;
        }

        /// <summary>
        /// Gift codes: "get" answers the goods of a code given with --cdkey, "report" marks it used.
        /// key is the client's JSON with the code under "cdkey".
        /// </summary>
        public string CdKey(string action, string key)
        {
            string code = null;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(key ?? "")) code = doc.RootElement.GetProperty("cdkey").GetString();
            }
            catch (Exception) { }
            string goods;
            if (code == null || !cdkeys.TryGetValue(code, out goods)) return "{\"errno\":\"1\",\"errmsg\":\"兑换码无效\"}";
            if (usedCdkeys.Contains(code)) return "{\"errno\":\"2\",\"errmsg\":\"兑换码已使用\"}";
            if (action == "report") { usedCdkeys.Add(code); Save(); return "{\"errno\":\"0\"}"; }
            var award = goods.Split(',').Select(g => g.Split(':')).Select(g => string.Format("{{\"type\":\"{0}\",\"item\":\"{1}\",\"num\":\"{2}\"}}", g[0], g[1], g[2]));
            return "{\"errno\":\"0\",\"award\":[" + string.Join(",", award) + "]}";
        }
    }
}
