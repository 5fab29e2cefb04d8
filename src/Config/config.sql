-- Config tables read by DataCenter: schema from the row classes in src/, and the rows of a plain working set.
-- Loaded into SQLite at start by the SimpleSQL stand-in.
BEGIN;
CREATE TABLE Shop (id INTEGER PRIMARY KEY, type INTEGER, shopType INTEGER, name TEXT, describe TEXT, pic TEXT, objectFrame TEXT, type_fav INTEGER, fav_num INTEGER, maxFighting INTEGER, dataId INTEGER, notsale INTEGER, notsaleIcon INTEGER, notsaleText TEXT, goodsId INTEGER, price INTEGER, pushGift INTEGER);
INSERT INTO Shop VALUES
(1,1,1,'露西',NULL,'UI/Texture/shop_1','UI/Texture/shopkuang_1',3,8,400,10002,0,0,NULL,102,300,0),
(2,1,1,'杰克',NULL,'UI/Texture/shop_2','UI/Texture/shopkuang_1',0,8,300,10001,0,0,NULL,101,-1,0),
(3,2,1,'AK47','限时特惠','UI/Texture/shop_3','UI/Texture/shopkuang_2',3,8,800,1102,0,0,NULL,112,260,0),
(4,2,1,'火箭筒',NULL,'UI/Texture/shop_4','UI/Texture/shopkuang_2',0,8,1200,1201,0,0,NULL,113,-1,0),
(5,3,1,'血瓶',NULL,'UI/Texture/shop_5','UI/Texture/shopkuang_3',0,8,0,1001,0,0,NULL,121,-1,0),
(6,3,1,'强化芯片',NULL,'UI/Texture/shop_6','UI/Texture/shopkuang_3',0,8,0,5001,0,0,NULL,122,-1,0),
(7,4,1,'10000金币',NULL,'UI/Texture/shop_7','UI/Texture/shopkuang_4',0,8,0,0,0,0,NULL,26,-1,0),
(8,4,1,'2000金币',NULL,'UI/Texture/shop_8','UI/Texture/shopkuang_4',0,8,0,0,0,0,NULL,131,-1,0),
(9,5,1,'60钻石',NULL,'UI/Texture/shop_9','UI/Texture/shopkuang_5',0,8,0,0,0,0,NULL,9,-1,0),
(10,5,1,'300钻石',NULL,'UI/Texture/shop_10','UI/Texture/shopkuang_5',0,8,0,0,0,0,NULL,2,-1,0),
(11,6,1,'首充礼包','限时特惠','UI/Texture/shop_11','UI/Texture/shopkuang_6',1,8,0,0,0,0,NULL,8,-1,0),
(12,6,1,'VIP礼包',NULL,'UI/Texture/shop_12','UI/Texture/shopkuang_6',0,8,0,0,0,0,NULL,1,-1,0);
CREATE TABLE SignIn (id INTEGER PRIMARY KEY, rewardDay INTEGER, rewardId INTEGER, rewardPic TEXT, text TEXT, id2 INTEGER);
INSERT INTO SignIn VALUES
(1,1,100012,'UI/Texture/jinbi','第1天奖励',1),
(2,2,100013,'UI/Texture/zuanshi','第2天奖励',2),
(3,3,100005,'UI/Texture/gun_1201','第3天奖励',8),
(4,4,100007,'UI/Texture/item_1001','第4天奖励',4),
(5,5,100015,'UI/Texture/item_4001','第5天奖励',5),
(6,6,100009,'UI/Texture/baoxiang','第6天奖励',6),
(7,7,100002,'UI/Texture/zuanshi','第7天奖励',7),
(8,3,100013,'UI/Texture/zuanshi','钻石*20',8);
CREATE TABLE WeaponInitial (id INTEGER PRIMARY KEY, weaponId INTEGER);
INSERT INTO WeaponInitial VALUES
(1,1101),
(2,1102),
(3,1201),
(4,1301),
(5,1401),
(6,1106);
CREATE TABLE WeaponConfig (id INTEGER PRIMARY KEY, weaponName TEXT, weaponType INTEGER, weaponOrder INTEGER, weaponQuality INTEGER, attr INTEGER, weaponPic TEXT, weaponModel TEXT, weaponIntroduce TEXT, uiCameraX REAL, uiCameraY REAL, projectileType INTEGER, precision REAL, maxAngleParam REAL, timesSpreadAgle REAL, retractTime REAL, ridiusParam REAL, weaponPieces INTEGER, goodsId INTEGER, pushGift INTEGER, notSale INTEGER, notSaleDes TEXT);
INSERT INTO WeaponConfig VALUES
(1101,'M4A1',1,1,1,1,'UI/Texture/gun_1101','Weapon/gun_1101','M4A1，主力武器',0,0,0,0.8,5,0.5,0.3,1,200001,111,0,0,NULL),
(1102,'AK47',1,2,2,2,'UI/Texture/gun_1102','Weapon/gun_1102','AK47，主力武器',0,0,0,0.8,5,0.5,0.3,1,200002,112,0,0,NULL),
(1106,'冰煞',1,3,3,2,'UI/Texture/gun_1106','Weapon/gun_1106','冰煞，活动限定',0,0,0,0.8,5,0.5,0.3,1,200006,13,0,0,NULL),
(1201,'火箭筒',2,1,2,3,'UI/Texture/gun_1201','Weapon/gun_1201','火箭筒，主力武器',0,0,3,0.8,5,0.5,0.3,1,200003,113,0,0,NULL),
(1301,'暴风枪',3,1,3,4,'UI/Texture/gun_1301','Weapon/gun_1301','暴风枪，主力武器',0,0,4,0.8,5,0.5,0.3,1,200004,114,0,0,NULL),
(1401,'狙击枪',4,1,2,1,'UI/Texture/gun_1401','Weapon/gun_1401','狙击枪，主力武器',0,0,0,0.8,5,0.5,0.3,1,200005,115,0,1,'活动获得'),
(9901,'手雷',99,1,1,1,'UI/Texture/gun_9901','Weapon/gun_9901','投掷武器',0,0,3,1,0,0,0,3,0,0,0,0,NULL);
CREATE TABLE Goods (id INTEGER PRIMARY KEY, describe TEXT, unit INTEGER, price INTEGER, rewardId INTEGER, buyLimit INTEGER, SdkBuy TEXT);
INSERT INTO Goods VALUES
(1,'VIP礼包',8,30,100010,1,'x001'),
(2,'300钻石',8,30,100002,-1,'x002'),
(3,'武器满级',8,100,0,-1,'x003'),
(4,'武器满阶',8,200,0,-1,'x004'),
(5,'一键满级装备',8,30,100011,1,'x005'),
(6,'装备部位满级',8,100,0,-1,'x006'),
(7,'联通月卡',8,10,0,-1,'x007'),
(8,'首充礼包',8,6,100004,1,'x008'),
(9,'60钻石',8,6,100001,-1,'x009'),
(10,'剃刀礼包',8,20,100017,1,'x010'),
(11,'黑龙礼包',8,30,100005,1,'x011'),
(12,'暴风枪',8,20,100016,1,'x012'),
(13,'寒冰礼包',8,10,100024,1,'x013'),
(14,'移动月卡',8,20,0,-1,'x014'),
(26,'10000金币',8,29,100003,-1,'x026'),
(31,'首次复活',8,1,0,-1,'x031'),
(32,'复活礼包',8,2,0,-1,'x032'),
(45,'购枪抽奖礼包',8,10,100024,1,'x045'),
(51,'天赋满级',8,200,0,-1,'x051'),
(65,'枪王报名',8,25,0,-1,'x065'),
(101,'角色杰克',1,0,100021,1,'-1'),
(102,'角色露西',8,30,100006,1,'x102'),
(111,'M4A1',1,100,100020,1,'-1'),
(112,'AK47',1,200,100023,1,'-1'),
(113,'火箭筒',2,20000,100005,1,'-1'),
(114,'暴风枪',1,500,100016,1,'-1'),
(115,'狙击枪',1,600,100017,1,'-1'),
(121,'血瓶',1,10,100007,-1,'-1'),
(122,'强化芯片',2,500,100008,-1,'-1'),
(131,'2000金币',1,20,100022,-1,'-1');
CREATE TABLE Reward (id INTEGER PRIMARY KEY, totalNum INTEGER, type1 INTEGER, id1 INTEGER, num1 INTEGER, type2 INTEGER, id2 INTEGER, num2 INTEGER, type3 INTEGER, id3 INTEGER, num3 INTEGER, type4 INTEGER, id4 INTEGER, num4 INTEGER, type5 INTEGER, id5 INTEGER, num5 INTEGER);
INSERT INTO Reward VALUES
(100001,1,1,0,60,0,0,0,0,0,0,0,0,0,0,0,0),
(100002,1,1,0,300,0,0,0,0,0,0,0,0,0,0,0,0),
(100003,1,2,0,10000,0,0,0,0,0,0,0,0,0,0,0,0),
(100004,2,3,1102101,1,1,0,100,0,0,0,0,0,0,0,0,0),
(100005,1,3,1201101,1,0,0,0,0,0,0,0,0,0,0,0,0),
(100006,1,5,10002,1,0,0,0,0,0,0,0,0,0,0,0,0),
(100007,1,4,1001,1,0,0,0,0,0,0,0,0,0,0,0,0),
(100008,1,4,5001,5,0,0,0,0,0,0,0,0,0,0,0,0),
(100009,3,1,0,100,2,0,5000,4,1001,2,0,0,0,0,0,0),
(100010,2,7,0,1,1,0,50,0,0,0,0,0,0,0,0,0),
(100011,1,12,0,1,0,0,0,0,0,0,0,0,0,0,0,0),
(100012,1,2,0,500,0,0,0,0,0,0,0,0,0,0,0,0),
(100013,1,1,0,20,0,0,0,0,0,0,0,0,0,0,0,0),
(100014,1,4,1101,5,0,0,0,0,0,0,0,0,0,0,0,0),
(100015,1,4,4001,2,0,0,0,0,0,0,0,0,0,0,0,0),
(100016,1,3,1301101,1,0,0,0,0,0,0,0,0,0,0,0,0),
(100017,1,3,1401101,1,0,0,0,0,0,0,0,0,0,0,0,0),
(100018,1,10,1,1,0,0,0,0,0,0,0,0,0,0,0,0),
(100019,1,4,6001,1,0,0,0,0,0,0,0,0,0,0,0,0),
(100020,1,3,1101101,1,0,0,0,0,0,0,0,0,0,0,0,0),
(100021,1,5,10001,1,0,0,0,0,0,0,0,0,0,0,0,0),
(100022,1,2,0,2000,0,0,0,0,0,0,0,0,0,0,0,0),
(100023,1,3,1102101,1,0,0,0,0,0,0,0,0,0,0,0,0),
(100024,2,3,1106101,1,1,0,100,0,0,0,0,0,0,0,0,0),
(100089,1,1,0,300,0,0,0,0,0,0,0,0,0,0,0,0),
(100090,1,1,0,20,0,0,0,0,0,0,0,0,0,0,0,0),
(100094,1,3,1401101,1,0,0,0,0,0,0,0,0,0,0,0,0),
(100095,1,2,0,2000,0,0,0,0,0,0,0,0,0,0,0,0),
(100096,1,1,0,300,0,0,0,0,0,0,0,0,0,0,0,0),
(100097,1,3,1401101,1,0,0,0,0,0,0,0,0,0,0,0,0),
(100098,1,2,0,2000,0,0,0,0,0,0,0,0,0,0,0,0),
(100099,1,1,0,300,0,0,0,0,0,0,0,0,0,0,0,0);
CREATE TABLE LevelAttr (id INTEGER PRIMARY KEY, name TEXT, levelType INTEGER, difficultyId INTEGER, chapter INTEGER, id_sta INTEGER, levelDataName TEXT, lifeTimeInS INTEGER, power INTEGER, nextLevel INTEGER, unlock1 INTEGER, unlock2 INTEGER, reward INTEGER, randomReward INTEGER, activityReward REAL, rewardGold INTEGER, rewardExp INTEGER, showGun INTEGER, guideIndex INTEGER, levelTrigger TEXT, triggerID TEXT, victoryCondition TEXT, victoryParm1 TEXT, victoryParm2 TEXT, mission1 INTEGER, mission1Parm INTEGER, mission1explain TEXT, mission2 INTEGER, mission2Parm INTEGER, mission2explain TEXT, mission3 INTEGER, mission3Parm INTEGER, mission3explain TEXT);
INSERT INTO LevelAttr VALUES
(110101,'1-1 城郊',1,1,1,1,'Level_110101',600,100,110102,0,0,0,100001,0.5,200,50,0,2,'消灭所有敌人',NULL,'KillAllEnemy',NULL,NULL,1,0,'通关',2,180,'3分钟内通关',3,50,'剩余血量高于50%'),
(110102,'1-2 街区',1,1,1,2,'Level_110102',600,100,110103,110101,0,0,100001,0.5,200,50,1102,0,'消灭10名敌人',NULL,'KillEnemyNumber','10',NULL,1,0,'通关',2,180,'3分钟内通关',3,50,'剩余血量高于50%'),
(110103,'1-3 工厂',1,1,1,3,'Level_110103',600,100,110201,110102,0,100009,100003,0.5,200,50,0,0,'击败机甲巨兽','3','KillApointEnemy','20004',NULL,1,0,'通关',2,180,'3分钟内通关',3,50,'剩余血量高于50%'),
(110201,'2-1 港口',1,1,2,4,'Level_110201',600,200,0,110103,0,0,100004,0.5,200,50,0,0,'消灭所有敌人',NULL,'KillAllEnemy',NULL,NULL,1,0,'通关',2,180,'3分钟内通关',3,50,'剩余血量高于50%'),
(120101,'1-1 城郊（困难）',1,2,1,5,'Level_120101',600,300,0,110103,0,0,100001,0.5,400,100,0,0,'消灭所有敌人',NULL,'KillAllEnemy',NULL,NULL,1,0,'通关',2,180,'3分钟内通关',3,50,'剩余血量高于50%'),
(130101,'据点防守',3,1,1,130101,'Level_130101',180,100,0,110101,0,0,100002,0.5,200,50,0,0,'坚守3分钟',NULL,'TimeOver',NULL,NULL,0,0,NULL,0,0,NULL,0,0,NULL),
(140101,'无尽挑战',2,1,1,140101,'Level_140101',600,100,0,110101,0,0,100005,0.5,200,50,0,0,'尽可能消灭敌人',NULL,NULL,NULL,NULL,0,0,NULL,0,0,NULL,0,0,NULL),
(160101,'生死十字',4,1,1,160101,'Level_160101',300,100,0,110101,0,0,100007,0.5,200,50,0,0,'击败对方队伍',NULL,NULL,NULL,NULL,0,0,NULL,0,0,NULL,0,0,NULL),
(160102,'死亡回廊',4,1,1,160102,'Level_160102',300,100,0,110101,0,0,100002,0.5,200,50,0,0,'击败对方队伍',NULL,NULL,NULL,NULL,0,0,NULL,0,0,NULL,0,0,NULL),
(160103,'运输船',4,1,1,160103,'Level_160103',300,100,0,110101,0,0,100002,0.5,200,50,0,0,'击败对方队伍',NULL,NULL,NULL,NULL,0,0,NULL,0,0,NULL,0,0,NULL),
(160201,'生死十字',6,1,1,160201,'Level_160201',300,100,0,110101,0,0,100007,0.5,200,50,0,0,'击杀最多的敌人',NULL,NULL,NULL,NULL,0,0,NULL,0,0,NULL,0,0,NULL),
(160202,'死亡回廊',6,1,1,160202,'Level_160202',300,100,0,110101,0,0,100002,0.5,200,50,0,0,'击杀最多的敌人',NULL,NULL,NULL,NULL,0,0,NULL,0,0,NULL,0,0,NULL),
(160203,'运输船',6,1,1,160203,'Level_160203',300,100,0,110101,0,0,100002,0.5,200,50,0,0,'击杀最多的敌人',NULL,NULL,NULL,NULL,0,0,NULL,0,0,NULL,0,0,NULL),
(170101,'地铁广场',5,1,1,170101,'Level_170101',180,100,0,110101,0,0,100006,0.5,200,50,0,0,'收集宝箱',NULL,NULL,NULL,NULL,0,0,NULL,0,0,NULL,0,0,NULL),
(170102,'泳池派对',5,1,1,170102,'Level_170102',180,100,0,110101,0,0,100002,0.5,200,50,0,0,'收集宝箱',NULL,NULL,NULL,NULL,0,0,NULL,0,0,NULL,0,0,NULL),
(180101,'机甲巨兽',7,1,1,180101,'Level_180101',300,100,0,110103,0,0,0,0.5,200,50,0,0,'击败机甲巨兽',NULL,'KillApointEnemy','20004',NULL,0,0,NULL,0,0,NULL,0,0,NULL),
(180201,'钢铁毒蝎',7,1,1,180201,'Level_180201',300,100,0,110103,0,0,0,0.5,200,50,0,0,'击败钢铁毒蝎',NULL,'KillApointEnemy','20005',NULL,0,0,NULL,0,0,NULL,0,0,NULL),
(190101,'死亡回廊',8,1,1,190101,'Level_190101',300,100,0,110101,0,0,100002,0.5,200,50,0,0,'成为枪王',NULL,NULL,NULL,NULL,0,0,NULL,0,0,NULL,0,0,NULL),
(190201,'运输船',8,1,1,190201,'Level_190201',300,100,0,110101,0,0,100002,0.5,200,50,0,0,'成为枪王',NULL,NULL,NULL,NULL,0,0,NULL,0,0,NULL,0,0,NULL),
(190301,'生死十字',8,1,1,190301,'Level_190301',300,100,0,110101,0,0,100002,0.5,200,50,0,0,'成为枪王',NULL,NULL,NULL,NULL,0,0,NULL,0,0,NULL,0,0,NULL),
(200101,'死亡回廊',9,1,1,200101,'Level_200101',300,100,0,110101,0,0,100002,0.5,200,50,0,0,'击杀最多的敌人',NULL,NULL,NULL,NULL,0,0,NULL,0,0,NULL,0,0,NULL),
(200201,'运输船',9,1,1,200201,'Level_200201',300,100,0,110101,0,0,100002,0.5,200,50,0,0,'击杀最多的敌人',NULL,NULL,NULL,NULL,0,0,NULL,0,0,NULL,0,0,NULL),
(200301,'生死十字',9,1,1,200301,'Level_200301',300,100,0,110101,0,0,100002,0.5,200,50,0,0,'击杀最多的敌人',NULL,NULL,NULL,NULL,0,0,NULL,0,0,NULL,0,0,NULL),
(210301,'竞技教学',1,0,0,210301,'Level_210301',300,0,0,0,0,0,0,0.5,200,50,0,0,'消灭所有敌人',NULL,'KillAllEnemy',NULL,NULL,1,0,'通关',2,180,'3分钟内通关',3,50,'剩余血量高于50%');
CREATE TABLE PushGunConfig (id INTEGER PRIMARY KEY, level INTEGER, gunid INTEGER, icon TEXT);
INSERT INTO PushGunConfig VALUES
(1,110102,1201101,'UI/Texture/push_1201');
CREATE TABLE Inactive (id INTEGER PRIMARY KEY, inactive INTEGER, rewardId INTEGER);
INSERT INTO Inactive VALUES
(1,30,100012),
(2,60,100013),
(3,90,100015),
(4,120,100009);
CREATE TABLE MissionConfig (id INTEGER PRIMARY KEY, missionMainType INTEGER, missionType INTEGER, missionComplete INTEGER, missionCompleteNum INTEGER, missionDescribe TEXT, rewardId INTEGER, inactive INTEGER, preid INTEGER, initState INTEGER, levelcondition INTEGER);
INSERT INTO MissionConfig VALUES
(1,1,1,2,1,'通关1次剧情关卡',100012,30,0,1,0),
(2,1,1,3,20,'击杀20名敌人',100013,30,0,1,0),
(3,1,1,8,1,'进行1次竞技对战',100012,30,0,1,0),
(4,1,1,1,1,'VIP每日礼包',100013,30,0,1,0),
(5,1,1,13,1,'参加1次枪王争霸',100012,30,0,1,0),
(6,2,2,2,1,'通关第一关',100013,0,0,1,0),
(7,2,2,2,3,'累计通关3次关卡',100009,0,6,0,0),
(8,2,2,5,1,'获得1把新枪',100012,0,0,1,0),
(9,2,2,6,1,'升级1次枪械',100012,0,0,1,0),
(10,3,3,1002,1000,'无尽模式得分达到1000',100012,0,0,1,0),
(11,3,3,1004,5,'无尽模式达到第5波',100013,0,0,1,0),
(12,4,4,2006,1,'挑战1次Boss',100012,0,0,1,0),
(13,4,4,2007,1,'击败普通难度Boss',100013,0,0,1,0),
(14,9,9,12,10,'武器大师中击杀10人',100012,0,0,1,0),
(15,5,5,2,1,'第一天：通关1次关卡',100013,0,0,1,0),
(16,6,6,3,30,'第二天：击杀30名敌人',100013,0,0,1,0);
CREATE TABLE Items (id INTEGER PRIMARY KEY, name TEXT, type INTEGER, pic TEXT, describe TEXT, special INTEGER, get TEXT, source TEXT, equivalent INTEGER);
INSERT INTO Items VALUES
(1,'铜宝箱',4,'UI/Texture/item_1','一番寻宝宝箱',0,NULL,NULL,0),
(2,'银宝箱',4,'UI/Texture/item_2','一番寻宝宝箱',0,NULL,NULL,0),
(1001,'血瓶',1,'UI/Texture/item_1001','战斗中恢复生命',0,NULL,NULL,0),
(1101,'M4A1碎片',2,'UI/Texture/piece_1101','集齐可合成M4A1',0,'110101,110102','剧情关卡',5),
(1102,'AK47碎片',2,'UI/Texture/piece_1102','集齐可合成AK47',0,'110103,140101','剧情关卡',5),
(1106,'冰煞碎片',2,'UI/Texture/piece_1106','集齐可合成冰煞',0,NULL,NULL,5),
(1201,'火箭筒碎片',2,'UI/Texture/piece_1201','集齐可合成火箭筒',0,'110201,666','剧情关卡',5),
(1301,'暴风枪碎片',2,'UI/Texture/piece_1301','集齐可合成暴风枪',0,'140101,170101','剧情关卡',5),
(1401,'狙击枪碎片',2,'UI/Texture/piece_1401','集齐可合成狙击枪',0,'160101,160201','剧情关卡',5),
(2005,'夺宝徽章',4,'UI/Texture/item_2005','活动兑换用',0,NULL,NULL,0),
(2035,'清凉积分',4,'UI/Texture/item_2035','清凉一夏排行积分',0,NULL,NULL,0),
(3001,'铜质零件',4,'UI/Texture/item_3001','活动兑换材料',0,NULL,NULL,0),
(3002,'银质零件',4,'UI/Texture/item_3002','活动兑换材料',0,NULL,NULL,0),
(3101,'迷彩时装',2,'UI/Texture/item_3101','外观',0,NULL,NULL,0),
(4001,'天赋点',4,'UI/Texture/item_4001','提升天赋',0,NULL,NULL,0),
(5001,'强化芯片',4,'UI/Texture/item_5001','装备进阶材料',1,'110101','剧情掉落',0),
(6001,'夺宝钥匙',4,'UI/Texture/item_6001','抽奖用',0,NULL,NULL,0);
CREATE TABLE PlayerAttr (id INTEGER PRIMARY KEY, heroName TEXT, heroSex INTEGER, heroModel INTEGER, heroDescribe TEXT, heroExtra TEXT, heroCombat INTEGER, heroHp INTEGER, hpExtra INTEGER, heroDef INTEGER, defExtra INTEGER, runSpeed REAL, walkSpeed REAL, skillSeq INTEGER, talents TEXT, pic TEXT, pic_pvp TEXT, pic_dikuang TEXT, goods_id INTEGER);
INSERT INTO PlayerAttr VALUES
(10001,'杰克',1,10001,'突击专家','',100,500,20,10,1,6,3,0,'1,2,3','UI/Texture/role_10001','UI/Texture/head_10001','UI/Texture/dikuang_1',101),
(10002,'露西',2,10002,'狙击专家','',120,500,20,10,1,6,3,0,'1,2,3','UI/Texture/role_10002','UI/Texture/head_10002','UI/Texture/dikuang_2',102);
CREATE TABLE PVPGrad (id INTEGER PRIMARY KEY, gradName TEXT, gradIcon TEXT, pointDown INTEGER, pointUp INTEGER);
INSERT INTO PVPGrad VALUES
(1,'青铜','UI/Texture/grad_1',0,300),
(2,'白银','UI/Texture/grad_2',301,700),
(3,'黄金','UI/Texture/grad_3',701,1200),
(4,'铂金','UI/Texture/grad_4',1201,1950),
(5,'钻石','UI/Texture/grad_5',1951,2200),
(6,'王者','UI/Texture/grad_6',2201,-1);
CREATE TABLE PVPMate (id INTEGER PRIMARY KEY, pointDowm INTEGER, pointUp INTEGER, pointDownAi INTEGER, pointUpAi INTEGER, hpDown INTEGER, hpUp INTEGER, damageDowm INTEGER, damageUp INTEGER, lvDowm INTEGER, lvUp INTEGER, aiId TEXT, gun TEXT, roleBandit TEXT, rolePolice TEXT);
INSERT INTO PVPMate VALUES
(1,0,499,0,299,400,600,10,20,1,5,'1,2','1101001:60,1102001:40','200002:100','200001:100'),
(2,500,99999,300,1200,600,900,15,30,5,10,'1,2','1102001:60,1101001:40','200002:100','200001:100');
CREATE TABLE ModelRes (id INTEGER PRIMARY KEY, resPath TEXT, pic_pvp TEXT);
INSERT INTO ModelRes VALUES
(10001,'Prefabs/Role/hero_10001','UI/Texture/head_10001'),
(10002,'Prefabs/Role/hero_10002','UI/Texture/head_10002'),
(20001,'Prefabs/Enemy/enemy_20001','UI/Texture/head_20001'),
(20002,'Prefabs/Enemy/enemy_20002','UI/Texture/head_20002'),
(20003,'Prefabs/Enemy/enemy_20003','UI/Texture/head_20003'),
(20004,'Prefabs/Enemy/boss_20004','UI/Texture/head_20004'),
(20005,'Prefabs/Enemy/boss_20005','UI/Texture/head_20005'),
(20006,'Prefabs/Enemy/box_20006',NULL),
(200001,'Prefabs/Role/police_1','UI/Texture/head_200001'),
(200002,'Prefabs/Role/bandit_1','UI/Texture/head_200002');
CREATE TABLE LevelTarget (id INTEGER PRIMARY KEY, levelID INTEGER, triggerType TEXT, triggerParam1 TEXT, triggerParam2 TEXT, behaviorType TEXT, behaviorParam1 TEXT, behaviorParam2 TEXT);
INSERT INTO LevelTarget VALUES
(1,110101,'KillWaveEnemy','1',NULL,'ShowNoFrameTip','第一波敌人已消灭','2'),
(2,110101,'KillAllEnemy',NULL,NULL,'ShowTargetFinish','目标完成',NULL),
(3,110103,'KillApointEnemy','20004',NULL,'ShowDialogue','机甲已摧毁','2');
CREATE TABLE EnemyCloseup (id INTEGER PRIMARY KEY, name TEXT, enemyDesc TEXT, type TEXT);
INSERT INTO EnemyCloseup VALUES
(20003,'炮台','远程火力点','turret'),
(20004,'机甲巨兽','重型机甲','tanke');
CREATE TABLE ExpConfig (id INTEGER PRIMARY KEY, exp INTEGER);
INSERT INTO ExpConfig VALUES
(1,100),
(2,200),
(3,300),
(4,400),
(5,500),
(6,600),
(7,700),
(8,800),
(9,900),
(10,1000);
CREATE TABLE GuideAttr (id INTEGER PRIMARY KEY, guideStep INTEGER, guideSubStep INTEGER, startMode TEXT, activeCondition TEXT, condition TEXT, triggerFinish TEXT, isNextIndex INTEGER, save INTEGER, maskType INTEGER, angle INTEGER, voice TEXT, actionType TEXT, actionParam TEXT, preActionType TEXT, preActionParam TEXT, postActionType TEXT, postActionParam TEXT);
INSERT INTO GuideAttr VALUES
(1,1,1,'UI',NULL,'MSG_LOAD_MAIN_FINISH','click',0,1,1,0,NULL,'click','MainMenu/Container/btn_story',NULL,NULL,NULL,NULL),
(2,1,2,'UI',NULL,'MSG_LOAD_LEVEL_FINISH','click',0,0,1,0,NULL,'click','StoryCommon/btnStart',NULL,NULL,NULL,NULL),
(3,2,1,'Game',NULL,'boxcollider_1','auto',0,1,0,0,NULL,'cutscene',NULL,NULL,NULL,NULL,NULL),
(4,2,2,'Game',NULL,'Immediately','auto',0,0,2,0,NULL,'kill',NULL,NULL,NULL,NULL,NULL),
(5,100,1,'Game',NULL,'','click',0,0,1,0,NULL,'click','Battle/inputpanel/btn_props2',NULL,NULL,NULL,NULL),
(6,101,1,'Game',NULL,'','click',0,0,1,0,NULL,'click','Battle/inputpanel/btn_enter',NULL,NULL,NULL,NULL),
(7,103,1,'Game',NULL,'MSG_PVP','auto',0,1,0,0,NULL,'cutscene',NULL,NULL,NULL,NULL,NULL),
(8,103,2,'Game',NULL,'Immediately','click',0,0,1,0,NULL,'click','Battle/view_option',NULL,NULL,NULL,NULL);
CREATE TABLE LevelEndless (id INTEGER PRIMARY KEY, levelId INTEGER, wave INTEGER, round INTEGER, enemyNumber INTEGER, enemy TEXT, birthPoint INTEGER, spawnDelay REAL);
INSERT INTO LevelEndless VALUES
(1,140101,1,1,0,'20001,20001',2,0),
(2,140101,1,2,1,'20002',1,0),
(3,140101,2,1,0,'20001,20002,20003',3,1),
(4,140101,3,1,0,'20001,20002',0,0),
(5,140101,3,1,0,'20002',1,1),
(6,140101,3,2,1,'20002',1,0),
(7,140101,4,1,0,'20001,20002',0,0),
(8,140101,4,1,0,'20002',1,1),
(9,140101,4,2,1,'20002',2,0),
(10,140101,5,1,0,'20001,20002',0,0),
(11,140101,5,1,0,'20002',1,1),
(12,140101,5,2,1,'20002',3,0),
(13,140101,6,1,0,'20001,20002',0,0),
(14,140101,6,1,0,'20002',1,1),
(15,140101,6,2,1,'20002',1,0),
(16,140101,7,1,0,'20001,20002',0,0),
(17,140101,7,1,0,'20002',1,1),
(18,140101,7,1,0,'20001,20002',2,1),
(19,140101,7,2,1,'20002',2,0),
(20,140101,8,1,0,'20001,20002',0,0),
(21,140101,8,1,0,'20002',1,1),
(22,140101,8,1,0,'20001,20002',2,1),
(23,140101,8,2,1,'20002',3,0),
(24,140101,9,1,0,'20001,20002',0,0),
(25,140101,9,1,0,'20002',1,1),
(26,140101,9,1,0,'20001,20002',2,1),
(27,140101,9,2,1,'20002',1,0),
(28,140101,10,1,0,'20001,20002',0,0),
(29,140101,10,1,0,'20002',1,1),
(30,140101,10,1,0,'20001,20002',2,1),
(31,140101,10,2,1,'20002',2,0),
(32,140101,11,1,0,'20001,20002',0,0),
(33,140101,11,1,0,'20002',1,1),
(34,140101,11,1,0,'20001,20002',2,1),
(35,140101,11,1,0,'20002',3,1),
(36,140101,11,2,1,'20002',3,0),
(37,140101,12,1,0,'20001,20002',0,0),
(38,140101,12,1,0,'20002',1,1),
(39,140101,12,1,0,'20001,20002',2,1),
(40,140101,12,1,0,'20002',3,1),
(41,140101,12,2,1,'20002',1,0),
(42,140101,13,1,0,'20001,20002',0,0),
(43,140101,13,1,0,'20002',1,1),
(44,140101,13,1,0,'20001,20002',2,1),
(45,140101,13,1,0,'20002',3,1),
(46,140101,13,2,1,'20002',2,0),
(47,140101,14,1,0,'20001,20002',0,0),
(48,140101,14,1,0,'20002',1,1),
(49,140101,14,1,0,'20001,20002',2,1),
(50,140101,14,1,0,'20002',3,1),
(51,140101,14,2,1,'20002',3,0),
(52,140101,15,1,0,'20001,20002',0,0),
(53,140101,15,1,0,'20002',1,1),
(54,140101,15,1,0,'20001,20002',2,1),
(55,140101,15,1,0,'20002',3,1),
(56,140101,15,1,0,'20001,20002',0,1),
(57,140101,15,2,1,'20002',1,0),
(58,140101,16,1,0,'20001,20002',0,0),
(59,140101,16,1,0,'20002',1,1),
(60,140101,16,1,0,'20001,20002',2,1),
(61,140101,16,1,0,'20002',3,1),
(62,140101,16,1,0,'20001,20002',0,1),
(63,140101,16,2,1,'20002',2,0),
(64,140101,17,1,0,'20001,20002',0,0),
(65,140101,17,1,0,'20002',1,1),
(66,140101,17,1,0,'20001,20002',2,1),
(67,140101,17,1,0,'20002',3,1),
(68,140101,17,1,0,'20001,20002',0,1),
(69,140101,17,2,1,'20002',3,0),
(70,140101,18,1,0,'20001,20002',0,0),
(71,140101,18,1,0,'20002',1,1),
(72,140101,18,1,0,'20001,20002',2,1),
(73,140101,18,1,0,'20002',3,1),
(74,140101,18,1,0,'20001,20002',0,1),
(75,140101,18,2,1,'20002',1,0),
(76,140101,19,1,0,'20001,20002',0,0),
(77,140101,19,1,0,'20002',1,1),
(78,140101,19,1,0,'20001,20002',2,1),
(79,140101,19,1,0,'20002',3,1),
(80,140101,19,1,0,'20001,20002',0,1),
(81,140101,19,1,0,'20002',1,1),
(82,140101,19,2,1,'20002',2,0),
(83,140101,20,1,0,'20001,20002',0,0),
(84,140101,20,1,0,'20002',1,1),
(85,140101,20,1,0,'20001,20002',2,1),
(86,140101,20,1,0,'20002',3,1),
(87,140101,20,1,0,'20001,20002',0,1),
(88,140101,20,1,0,'20002',1,1),
(89,140101,20,2,1,'20002',3,0);
CREATE TABLE LevelTreasure (id INTEGER PRIMARY KEY, levelId INTEGER, wave INTEGER, enemy INTEGER);
INSERT INTO LevelTreasure VALUES
(1,170101,1,20001),
(2,170101,2,20002),
(3,170102,1,20001),
(4,170102,2,20002);
CREATE TABLE EnemyAttr (id INTEGER PRIMARY KEY, name TEXT, type INTEGER, modelId INTEGER, level INTEGER, hp INTEGER, attack INTEGER, defense INTEGER, hitProbability INTEGER, runSpeed REAL, walkSpeed REAL, weaponIds TEXT, aiId INTEGER, skillSeq INTEGER, itemId INTEGER, itemPower INTEGER, itemIntervalTime INTEGER, dropId INTEGER, dropBlessId INTEGER, points INTEGER, boss INTEGER, pic TEXT);
INSERT INTO EnemyAttr VALUES
(20001,'步兵',1,20001,1,100,10,1,1,5,2,'1101001',0,0,0,0,0,300001,0,100,0,NULL),
(20002,'重装兵',1,20002,2,200,15,2,1,5,2,'1201001,9901001',0,0,0,0,0,300001,0,150,0,NULL),
(20003,'炮台',3,20003,2,300,20,3,1,5,2,'1301001',1,0,0,0,0,300001,0,200,0,NULL),
(20004,'机甲巨兽',2,20004,5,3000,30,5,1,5,2,'1301001',0,1,0,0,0,300002,0,1000,1,'UI/Texture/boss_20004'),
(20005,'钢铁毒蝎',2,20005,6,4000,35,6,1,5,2,'1301001',0,1,0,0,0,300002,0,1200,1,'UI/Texture/boss_20005'),
(20006,'补给箱',4,20006,1,100,0,0,0,0,0,'1101001',0,0,0,0,0,0,0,0,0,NULL),
(200001,'警察',1,200001,1,500,10,2,1,5,2,'1101001',0,0,0,0,0,0,0,100,0,NULL),
(200002,'匪徒',1,200002,1,500,10,2,1,5,2,'1102001',0,0,0,0,0,0,0,100,0,NULL);
CREATE TABLE DropConfig (id INTEGER PRIMARY KEY, type1 INTEGER, id1 INTEGER, num1 INTEGER, weight1 INTEGER, type2 INTEGER, id2 INTEGER, num2 INTEGER, weight2 INTEGER, type3 INTEGER, id3 INTEGER, num3 INTEGER, weight3 INTEGER, type4 INTEGER, id4 INTEGER, num4 INTEGER, weight4 INTEGER, type5 INTEGER, id5 INTEGER, num5 INTEGER, weight5 INTEGER, type6 INTEGER, id6 INTEGER, num6 INTEGER);
INSERT INTO DropConfig VALUES
(100001,4,1101,1,50,4,5001,2,50,0,0,0,0,0,0,0,0,0,0,0,0,2,0,100),
(100002,4,1102,1,40,4,4001,1,30,4,6001,1,30,0,0,0,0,0,0,0,0,2,0,200),
(100003,4,1102,1,50,4,5001,2,50,0,0,0,0,0,0,0,0,0,0,0,0,2,0,100),
(100004,4,1201,1,50,4,5001,2,50,0,0,0,0,0,0,0,0,0,0,0,0,2,0,100),
(100005,4,1102,1,40,4,1301,1,30,4,6001,1,30,0,0,0,0,0,0,0,0,2,0,200),
(100006,4,1301,1,40,4,4001,1,30,4,6001,1,30,0,0,0,0,0,0,0,0,2,0,200),
(100007,4,1401,1,40,4,4001,1,30,4,6001,1,30,0,0,0,0,0,0,0,0,2,0,200),
(130000,4,2035,1,20,4,2035,2,20,4,2035,1,20,4,2035,3,20,4,2035,2,20,4,2035,1),
(300001,2,0,10,80,1,0,1,20,0,0,0,0,0,0,0,0,0,0,0,0,2,0,5),
(300002,4,1201,2,50,4,5001,3,50,0,0,0,0,0,0,0,0,0,0,0,0,2,0,500);
CREATE TABLE EnemyAi (id INTEGER PRIMARY KEY, guardRange REAL, attackRange REAL, attackTime TEXT, attackInterval TEXT);
INSERT INTO EnemyAi VALUES
(1,25,20,'1,1.5','2,2.5');
CREATE TABLE ItemsUse (id INTEGER PRIMARY KEY);
CREATE TABLE PvpEnemyAi (id INTEGER PRIMARY KEY, guardRange REAL, attackRange REAL);
INSERT INTO PvpEnemyAi VALUES
(1,30,25),
(2,40,30);
CREATE TABLE SkillSeq (id INTEGER PRIMARY KEY, skills TEXT, seq TEXT, delay TEXT);
INSERT INTO SkillSeq VALUES
(1,'10001,10002','10001,10002,10001','0,2,2');
CREATE TABLE EntityReward (id INTEGER PRIMARY KEY, name TEXT, icon TEXT);
INSERT INTO EntityReward VALUES
(1,'话费卡','UI/Texture/entity_1');
CREATE TABLE Cost (id INTEGER PRIMARY KEY, totalNum INTEGER, type1 INTEGER, id1 INTEGER, num1 INTEGER, type2 INTEGER, id2 INTEGER, num2 INTEGER, type3 INTEGER, id3 INTEGER, num3 INTEGER, type4 INTEGER, id4 INTEGER, num4 INTEGER, type5 INTEGER, id5 INTEGER, num5 INTEGER);
INSERT INTO Cost VALUES
(100001,1,1,0,10,0,0,0,0,0,0,0,0,0,0,0,0),
(100002,1,1,0,20,0,0,0,0,0,0,0,0,0,0,0,0),
(100003,1,1,0,30,0,0,0,0,0,0,0,0,0,0,0,0),
(200001,1,4,1101,10,0,0,0,0,0,0,0,0,0,0,0,0),
(200002,1,4,1102,10,0,0,0,0,0,0,0,0,0,0,0,0),
(200003,1,4,1201,10,0,0,0,0,0,0,0,0,0,0,0,0),
(200004,1,4,1301,10,0,0,0,0,0,0,0,0,0,0,0,0),
(200005,1,4,1401,10,0,0,0,0,0,0,0,0,0,0,0,0),
(200006,1,4,1106,10,0,0,0,0,0,0,0,0,0,0,0,0),
(210001,1,4,1101,5,0,0,0,0,0,0,0,0,0,0,0,0),
(210002,1,4,1102,5,0,0,0,0,0,0,0,0,0,0,0,0),
(210003,1,4,1201,5,0,0,0,0,0,0,0,0,0,0,0,0),
(210004,1,4,1301,5,0,0,0,0,0,0,0,0,0,0,0,0),
(210005,1,4,1401,5,0,0,0,0,0,0,0,0,0,0,0,0),
(210006,1,4,1106,5,0,0,0,0,0,0,0,0,0,0,0,0),
(300101,1,4,5001,1,0,0,0,0,0,0,0,0,0,0,0,0),
(400101,1,1,0,100,0,0,0,0,0,0,0,0,0,0,0,0),
(400102,1,1,0,450,0,0,0,0,0,0,0,0,0,0,0,0),
(400201,1,2,0,1000,0,0,0,0,0,0,0,0,0,0,0,0),
(400202,1,2,0,4500,0,0,0,0,0,0,0,0,0,0,0,0),
(500001,1,4,5001,3,0,0,0,0,0,0,0,0,0,0,0,0);
CREATE TABLE HonorShop (id INTEGER PRIMARY KEY, name TEXT, goodsType INTEGER, pic TEXT, objectFrame TEXT);
INSERT INTO HonorShop VALUES
(1,'钻石',2,'UI/Texture/zuanshi','UI/Texture/shopkuang_5'),
(2,'金币',2,'UI/Texture/jinbi','UI/Texture/shopkuang_4'),
(3,'铜质零件',2,'UI/Texture/item_3001','UI/Texture/shopkuang_3');
CREATE TABLE CommonConfig (id INTEGER PRIMARY KEY, param1 TEXT, param2 TEXT);
INSERT INTO CommonConfig VALUES
(1,'3','10,20,30');
CREATE TABLE WeaponPromote (id INTEGER PRIMARY KEY, weaponId INTEGER, qualityGrade INTEGER, firePower INTEGER, firePowerUp INTEGER, magazineSize INTEGER, crit REAL, fireRate INTEGER, reloadSpeed REAL, penetrate REAL, headshotDamage REAL, diffuseRatio REAL, buffId INTEGER, buffStepSize INTEGER, weaponQualityCostNum INTEGER, GoldCost INTEGER, DiamondCost INTEGER);
INSERT INTO WeaponPromote VALUES
(110101,1101,1,30,3,30,0.05,600,2,0.1,2,1,0,1,210001,1000,50),
(110102,1101,2,36,3,30,0.06,600,2,0.1,2,1,0,1,210001,2000,100),
(110103,1101,3,42,3,30,0.07,600,2,0.1,2,1,0,1,210001,3000,150),
(110201,1102,1,40,4,30,0.06,550,2.2,0.15,2,1,0,1,210002,1000,50),
(110202,1102,2,48,4,30,0.07,550,2.2,0.15,2,1,0,1,210002,2000,100),
(110203,1102,3,56,4,30,0.08,550,2.2,0.15,2,1,0,1,210002,3000,150),
(110601,1106,1,45,4,30,0.08,650,2,0.15,2,1,0,1,210006,1000,50),
(110602,1106,2,54,4,30,0.09,650,2,0.15,2,1,0,1,210006,2000,100),
(110603,1106,3,63,4,30,0.1,650,2,0.15,2,1,0,1,210006,3000,150),
(120101,1201,1,200,20,4,0.02,60,3,0.3,1,1,0,1,210003,1000,50),
(120102,1201,2,240,20,4,0.03,60,3,0.3,1,1,0,1,210003,2000,100),
(120103,1201,3,280,20,4,0.04,60,3,0.3,1,1,0,1,210003,3000,150),
(130101,1301,1,25,3,60,0.03,900,2.5,0.1,2,1,0,1,210004,1000,50),
(130102,1301,2,30,3,60,0.04,900,2.5,0.1,2,1,0,1,210004,2000,100),
(130103,1301,3,35,3,60,0.05,900,2.5,0.1,2,1,0,1,210004,3000,150),
(140101,1401,1,150,15,5,0.2,50,3,0.5,3,4,0,1,210005,1000,50),
(140102,1401,2,180,15,5,0.21,50,3,0.5,3,4,0,1,210005,2000,100),
(140103,1401,3,210,15,5,0.22,50,3,0.5,3,4,0,1,210005,3000,150);
CREATE TABLE WeaponLvupCost (id INTEGER PRIMARY KEY, cost INTEGER);
INSERT INTO WeaponLvupCost VALUES
(1,100),
(2,200),
(3,300),
(4,400),
(5,500),
(6,600),
(7,700),
(8,800),
(9,900),
(10,1000),
(11,1100),
(12,1200),
(13,1300),
(14,1400),
(15,1500),
(16,1600),
(17,1700),
(18,1800),
(19,1900),
(20,2000),
(21,2100),
(22,2200),
(23,2300),
(24,2400),
(25,2500),
(26,2600),
(27,2700),
(28,2800),
(29,2900),
(30,3000),
(31,3100),
(32,3200),
(33,3300),
(34,3400),
(35,3500),
(36,3600),
(37,3700),
(38,3800),
(39,3900),
(40,0);
CREATE TABLE WeaponDataEnemy (id INTEGER PRIMARY KEY, firePower INTEGER, magazineSize INTEGER, crit REAL, fireRate INTEGER, reloadSpeed REAL, penetrate REAL, headshotDamage REAL, diffuseRatio REAL, buffId INTEGER, buffStepSize INTEGER);
INSERT INTO WeaponDataEnemy VALUES
(1101001,10,30,0.05,600,2,0.1,2,1,0,1),
(1101099,20,30,0.05,600,2,0.1,2,1,0,1),
(1102001,13,30,0.06,550,2.2,0.15,2,1,0,1),
(1102099,26,30,0.06,550,2.2,0.15,2,1,0,1),
(1201001,66,4,0.02,60,3,0.3,1,1,0,1),
(1301001,8,60,0.03,900,2.5,0.1,2,1,0,1),
(1401001,50,5,0.2,50,3,0.5,3,4,0,1),
(9901001,100,1,0,30,5,0,1,1,0,1);
CREATE TABLE SwitchAttr (id INTEGER PRIMARY KEY, model TEXT, active INTEGER, notifyId INTEGER, notifyManner TEXT, param1 TEXT, param2 TEXT);
INSERT INTO SwitchAttr VALUES
(1,'SwitchCountDown',1,0,NULL,'30','坚持30秒'),
(2,'SwitchGiveGun',1,0,NULL,'1201101','拾取火箭筒'),
(3,'SwitchTarget',1,0,NULL,'0','前往目标点');
CREATE TABLE AccountInfo (id INTEGER PRIMARY KEY, heroId INTEGER, diamond INTEGER, gold INTEGER, weapon1 INTEGER, aim INTEGER, unlockLevel INTEGER, guide INTEGER);
INSERT INTO AccountInfo VALUES
(1,10001,1000,20000,1101101,0,1,1);
CREATE TABLE PVPGradReward (id INTEGER PRIMARY KEY, gradName TEXT, gradIcon TEXT, pointDown INTEGER, reward INTEGER);
INSERT INTO PVPGradReward VALUES
(1,'青铜','UI/Texture/grad_1',0,100012),
(2,'白银','UI/Texture/grad_2',301,100013),
(3,'黄金','UI/Texture/grad_3',701,100022),
(4,'铂金','UI/Texture/grad_4',1201,100009),
(5,'钻石','UI/Texture/grad_5',1951,100002),
(6,'王者','UI/Texture/grad_6',2201,100010);
CREATE TABLE CutSceneAttr (id INTEGER PRIMARY KEY, levelId INTEGER, groupId INTEGER, flockId INTEGER, name TEXT, pos TEXT, time REAL, bgrMusic TEXT, isLevelOver INTEGER);
INSERT INTO CutSceneAttr VALUES
(1,110103,1,1,'CutScene/boss_appear','0,0,0',3,NULL,0);
CREATE TABLE DrawReward (id INTEGER PRIMARY KEY, LibraryID INTEGER, type INTEGER, typeid INTEGER, num INTEGER, weight INTEGER);
INSERT INTO DrawReward VALUES
(1,1,2,0,500,50),
(2,1,1,0,10,50),
(3,2,4,1001,1,60),
(4,2,4,5001,2,40),
(5,3,2,0,1000,50),
(6,3,1,0,20,50),
(7,4,4,1101,2,60),
(8,4,4,6001,1,40);
CREATE TABLE EquipConfig (id INTEGER PRIMARY KEY, equipID INTEGER, type INTEGER, level INTEGER, maxLevel INTEGER, name TEXT, border TEXT, upCost INTEGER, cost INTEGER, DiamondCost INTEGER, addHp INTEGER, addf INTEGER, addfight INTEGER, reloadspeed REAL, precision REAL, magazineSize INTEGER, speed REAL);
INSERT INTO EquipConfig VALUES
(11,101,1,1,3,'瞄准框架','白色',500,0,0,10,2,20,0.05,0.02,2,0.1),
(12,101,1,2,3,'瞄准框架','白色',1000,0,0,20,4,40,0.1,0.04,4,0.2),
(13,102,1,3,3,'瞄准框架','绿色',1500,500001,50,30,6,60,0.15,0.06,6,0.3),
(21,201,2,1,3,'防弹背心','白色',500,0,0,10,2,20,0.05,0.02,2,0.1),
(22,201,2,2,3,'防弹背心','白色',1000,0,0,20,4,40,0.1,0.04,4,0.2),
(23,202,2,3,3,'防弹背心','绿色',1500,500001,50,30,6,60,0.15,0.06,6,0.3),
(31,301,3,1,3,'扩容弹夹','白色',500,0,0,10,2,20,0.05,0.02,2,0.1),
(32,301,3,2,3,'扩容弹夹','白色',1000,0,0,20,4,40,0.1,0.04,4,0.2),
(33,302,3,3,3,'扩容弹夹','绿色',1500,500001,50,30,6,60,0.15,0.06,6,0.3),
(41,401,4,1,3,'战术护膝','白色',500,0,0,10,2,20,0.05,0.02,2,0.1),
(42,401,4,2,3,'战术护膝','白色',1000,0,0,20,4,40,0.1,0.04,4,0.2),
(43,402,4,3,3,'战术护膝','绿色',1500,500001,50,30,6,60,0.15,0.06,6,0.3);
CREATE TABLE LevelTreasureDrop (id INTEGER PRIMARY KEY, type1 INTEGER, id1 INTEGER, num1 INTEGER, weight1 INTEGER, type2 INTEGER, id2 INTEGER, num2 INTEGER, weight2 INTEGER, type3 INTEGER, id3 INTEGER, num3 INTEGER, weight3 INTEGER, type4 INTEGER, id4 INTEGER, num4 INTEGER, weight4 INTEGER, type5 INTEGER, id5 INTEGER, num5 INTEGER, weight5 INTEGER, type6 INTEGER, id6 INTEGER, num6 INTEGER, weight6 INTEGER);
INSERT INTO LevelTreasureDrop VALUES
(100001,2,0,200,50,4,6001,1,30,1,0,10,20,4,1301,1,20,0,0,0,0,0,0,0,0),
(100002,2,0,400,50,4,6001,1,30,1,0,10,20,4,1301,1,20,0,0,0,0,0,0,0,0),
(100003,2,0,600,50,4,6001,1,30,1,0,10,20,4,1301,1,20,0,0,0,0,0,0,0,0),
(100004,2,0,800,50,4,6001,1,30,1,0,10,20,4,1301,1,20,0,0,0,0,0,0,0,0),
(100005,2,0,1000,50,4,6001,1,30,1,0,10,20,4,1301,1,20,0,0,0,0,0,0,0,0);
CREATE TABLE Story (id INTEGER PRIMARY KEY, name TEXT, pic TEXT, content TEXT);
INSERT INTO Story VALUES
(0,'旁白','UI/Texture/story_0','……'),
(1,'指挥官','UI/Texture/story_1','城郊发现敌军，立即清剿！'),
(2,'杰克','UI/Texture/role_10001','收到，马上出发。'),
(3,'指挥官','UI/Texture/story_1','街区还有更多敌人，小心。');
CREATE TABLE StoryTrigger (id INTEGER PRIMARY KEY, triggertype INTEGER, param INTEGER, content TEXT);
INSERT INTO StoryTrigger VALUES
(1001102,1,110101,'1,2'),
(1001103,1,110102,'3'),
(1001104,0,0,'0');
CREATE TABLE TalentItem (id INTEGER PRIMARY KEY, mid INTEGER, level INTEGER, unlockLv INTEGER, spcost INTEGER, upcost INTEGER, impactType INTEGER, impactValue REAL, pic TEXT, des TEXT, attr TEXT, "add" TEXT);
INSERT INTO TalentItem VALUES
(101,1,1,1,1,200,1,0.01,'UI/Texture/talent_1','火力强化','火力强化:','下一级:'),
(102,1,2,1,1,400,1,0.02,'UI/Texture/talent_1','火力强化','火力强化:','下一级:'),
(103,1,3,1,1,600,1,0.03,'UI/Texture/talent_1','火力强化','火力强化:','下一级:'),
(104,1,4,1,1,800,1,0.04,'UI/Texture/talent_1','火力强化','火力强化:','下一级:'),
(105,1,5,1,1,1000,1,0.05,'UI/Texture/talent_1','火力强化','火力强化:','下一级:'),
(106,1,6,1,1,1200,1,0.06,'UI/Texture/talent_1','火力强化','火力强化:','下一级:'),
(107,1,7,1,1,1400,1,0.07,'UI/Texture/talent_1','火力强化','火力强化:','下一级:'),
(108,1,8,1,1,1600,1,0.08,'UI/Texture/talent_1','火力强化','火力强化:','下一级:'),
(109,1,9,1,1,1800,1,0.09,'UI/Texture/talent_1','火力强化','火力强化:','下一级:'),
(110,1,10,1,1,2000,1,0.1,'UI/Texture/talent_1','火力强化','火力强化:','下一级:'),
(111,1,11,1,1,2200,1,0.11,'UI/Texture/talent_1','火力强化','火力强化:','下一级:'),
(112,1,12,1,1,2400,1,0.12,'UI/Texture/talent_1','火力强化','火力强化:','下一级:'),
(113,1,13,1,1,2600,1,0.13,'UI/Texture/talent_1','火力强化','火力强化:','下一级:'),
(114,1,14,1,1,2800,1,0.14,'UI/Texture/talent_1','火力强化','火力强化:','下一级:'),
(115,1,15,1,1,3000,1,0.15,'UI/Texture/talent_1','火力强化','火力强化:','下一级:'),
(116,1,16,1,1,3200,1,0.16,'UI/Texture/talent_1','火力强化','火力强化:','下一级:'),
(117,1,17,1,1,3400,1,0.17,'UI/Texture/talent_1','火力强化','火力强化:','下一级:'),
(118,1,18,1,1,3600,1,0.18,'UI/Texture/talent_1','火力强化','火力强化:','下一级:'),
(119,1,19,1,1,3800,1,0.19,'UI/Texture/talent_1','火力强化','火力强化:','下一级:'),
(120,1,20,1,1,4000,1,0.2,'UI/Texture/talent_1','火力强化','火力强化:','下一级:'),
(201,2,1,3,1,200,11,1,'UI/Texture/talent_2','弹药扩充','弹药扩充:','下一级:'),
(202,2,2,3,1,400,11,2,'UI/Texture/talent_2','弹药扩充','弹药扩充:','下一级:'),
(203,2,3,3,1,600,11,3,'UI/Texture/talent_2','弹药扩充','弹药扩充:','下一级:'),
(204,2,4,3,1,800,11,4,'UI/Texture/talent_2','弹药扩充','弹药扩充:','下一级:'),
(205,2,5,3,1,1000,11,5,'UI/Texture/talent_2','弹药扩充','弹药扩充:','下一级:'),
(206,2,6,3,1,1200,11,6,'UI/Texture/talent_2','弹药扩充','弹药扩充:','下一级:'),
(207,2,7,3,1,1400,11,7,'UI/Texture/talent_2','弹药扩充','弹药扩充:','下一级:'),
(208,2,8,3,1,1600,11,8,'UI/Texture/talent_2','弹药扩充','弹药扩充:','下一级:'),
(209,2,9,3,1,1800,11,9,'UI/Texture/talent_2','弹药扩充','弹药扩充:','下一级:'),
(210,2,10,3,1,2000,11,10,'UI/Texture/talent_2','弹药扩充','弹药扩充:','下一级:'),
(301,3,1,5,1,200,26,0.02,'UI/Texture/talent_3','钢铁意志','钢铁意志:','下一级:'),
(302,3,2,5,1,400,26,0.04,'UI/Texture/talent_3','钢铁意志','钢铁意志:','下一级:'),
(303,3,3,5,1,600,26,0.06,'UI/Texture/talent_3','钢铁意志','钢铁意志:','下一级:'),
(304,3,4,5,1,800,26,0.08,'UI/Texture/talent_3','钢铁意志','钢铁意志:','下一级:'),
(305,3,5,5,1,1000,26,0.1,'UI/Texture/talent_3','钢铁意志','钢铁意志:','下一级:');
CREATE TABLE ModeRule (id INTEGER PRIMARY KEY, modeName TEXT, unlockLevelID INTEGER, reward INTEGER, lockRegula INTEGER, lockGravity INTEGER, lockExperiment INTEGER, lockSnipe INTEGER, lockCure INTEGER, lockGrenades INTEGER);
INSERT INTO ModeRule VALUES
(1,'剧情模式',-1,0,0,0,0,0,0,0),
(2,'无尽挑战',110101,100013,0,0,0,0,0,0),
(3,'据点防守',110101,0,0,0,0,0,0,0),
(4,'竞技模式',110101,0,0,0,0,0,0,0),
(5,'夺宝模式',110101,0,0,0,0,0,0,0),
(6,'乱斗模式',110101,0,0,0,0,0,0,0),
(7,'Boss挑战',110101,0,0,0,0,0,0,0),
(8,'枪王争霸',110101,0,0,0,0,0,1,0),
(9,'武器大师',110101,0,0,0,0,0,1,1);
CREATE TABLE BossChallengeConfig (id INTEGER PRIMARY KEY, bossType INTEGER, subType INTEGER, enemyId INTEGER, iconName TEXT, size INTEGER, anim TEXT, power INTEGER, unlockLevelId INTEGER);
INSERT INTO BossChallengeConfig VALUES
(1,180101,1,20004,'boss_20004',1,'idle',500,110103),
(2,180101,2,20004,'boss_20004',1,'idle',800,110103),
(3,180201,1,20005,'boss_20005',1,'idle',600,110103),
(4,180201,2,20005,'boss_20005',1,'idle',900,110103),
(5,180101,3,20004,'boss_20004',1,'idle',1100,110103),
(6,180101,4,20004,'boss_20004',1,'idle',1400,110103),
(7,180101,5,20004,'boss_20004',1,'idle',1700,110103),
(8,180101,6,20004,'boss_20004',1,'idle',2000,110103),
(9,180101,7,20004,'boss_20004',1,'idle',2300,110103),
(10,180101,8,20004,'boss_20004',1,'idle',2600,110103),
(11,180101,9,20004,'boss_20004',1,'idle',2900,110103),
(12,180101,10,20004,'boss_20004',1,'idle',3200,110103),
(13,180201,3,20005,'boss_20005',1,'idle',1200,110103),
(14,180201,4,20005,'boss_20005',1,'idle',1500,110103),
(15,180201,5,20005,'boss_20005',1,'idle',1800,110103),
(16,180201,6,20005,'boss_20005',1,'idle',2100,110103),
(17,180201,7,20005,'boss_20005',1,'idle',2400,110103),
(18,180201,8,20005,'boss_20005',1,'idle',2700,110103),
(19,180201,9,20005,'boss_20005',1,'idle',3000,110103),
(20,180201,10,20005,'boss_20005',1,'idle',3300,110103);
CREATE TABLE Lottery (id INTEGER PRIMARY KEY, activeType INTEGER, activeTab INTEGER, rewardId INTEGER, boxtype INTEGER, icon INTEGER, weight INTEGER, "limit" INTEGER);
INSERT INTO Lottery VALUES
(1,1,1,100013,0,0,40,0),
(2,1,2,100012,0,0,40,0),
(3,1,3,100019,1,1,15,0),
(4,1,4,100005,0,2,5,10),
(5,2,1,100012,0,0,45,0),
(6,2,2,100007,0,0,35,0),
(7,2,3,100019,2,1,15,0),
(8,2,4,100014,0,2,5,10);
CREATE TABLE ActiveCenter (id INTEGER PRIMARY KEY);
CREATE TABLE Master (id INTEGER PRIMARY KEY, hpDown REAL, hpUp REAL, defenseDowm REAL, defenseUp REAL, lvDown REAL, lvUp REAL, aiId TEXT, role TEXT);
INSERT INTO Master VALUES
(1,1,1.5,1,1.2,1,2,'1;1','200001:50;200002:50'),
(2,1.5,2,1.2,1.5,2,3,'2;2','200001:50;200002:50');
CREATE TABLE MasterRule (id INTEGER PRIMARY KEY, killNum INTEGER, weaponId TEXT, "drop" INTEGER);
INSERT INTO MasterRule VALUES
(1,0,'1101101;1102101',100002),
(2,2,'1102101',100002),
(3,4,'1101101',100001);
CREATE TABLE TipsData (id INTEGER PRIMARY KEY);
CREATE TABLE SkillItem (id INTEGER PRIMARY KEY, cd REAL, weight INTEGER, impactType INTEGER, impactValue REAL, raiseCondition TEXT, graphData TEXT);
INSERT INTO SkillItem VALUES
(10001,5,1,1,50,NULL,'BossFire'),
(10002,15,1,0,20001,'1,<50','BossCall');
CREATE TABLE chapterReward (id INTEGER PRIMARY KEY, starNum INTEGER, rewardId INTEGER);
INSERT INTO chapterReward VALUES
(0,15,100013),
(1,30,100009);
CREATE TABLE WeeklyActive (id INTEGER PRIMARY KEY, weeklyActive INTEGER, rewardId INTEGER);
INSERT INTO WeeklyActive VALUES
(1,200,100022),
(2,500,100002);
COMMIT;
