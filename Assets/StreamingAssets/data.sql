-- 游戏的表数据库。由 build.sh 生成同目录下的 data（SQLite）。

-- 武将：StepXX 为 4 个阶段（星级）的万分比；Skill 第一个是大招；Fate、Talent、Skill 为 0 表示没有；1001-1003 为大能命星 1-3 阶
CREATE TABLE Hero (
  "ID" INTEGER,
  "Country" INTEGER,
  "Quality" INTEGER,
  "FightType" INTEGER,
  "Icon" TEXT,
  "Name" TEXT,
  "Gender" INTEGER,
  "Hp" INTEGER,
  "Att" INTEGER,
  "Def" INTEGER,
  "Def2" INTEGER,
  "Speed" REAL,
  "LvHp" INTEGER,
  "LvAtt" INTEGER,
  "LvDef" INTEGER,
  "LvDef2" INTEGER,
  "StepHp" TEXT,
  "StepAtt" TEXT,
  "StepDef" TEXT,
  "StepDef2" TEXT,
  "SoldierID" INTEGER,
  "SoldierCount" INTEGER,
  "Weapon" TEXT,
  "AttackCD" REAL,
  "FixedEquip" TEXT,
  "Fate" TEXT,
  "Skill" TEXT,
  "Talent" TEXT,
  "Sound" TEXT,
  "SkillSound" TEXT,
  "SkillSkeletonTime" REAL,
  "CanUse" INTEGER
);
INSERT INTO Hero VALUES (101, 1, 5, 1, 'icon101', '曹操', 1, 1800, 150, 90, 60, 1.5, 60, 5, 3, 2, '10000,12000,14000,16000', '10000,12000,14000,16000', '10000,11000,12000,13000', '10000,11000,12000,13000', 3, 3, '0', 1.5, '1,2,3,4', '1,3', '1,11,31,41', '1,6', 'hero101', 'skill101', 1.0, 1);
INSERT INTO Hero VALUES (102, 1, 4, 1, 'icon102', '夏侯惇', 1, 1440, 120, 72, 48, 1.5, 60, 5, 3, 2, '10000,12000,14000,16000', '10000,12000,14000,16000', '10000,11000,12000,13000', '10000,11000,12000,13000', 1, 3, '0', 1.5, '1,2,3,4', '1', '6,21,32', '2', 'hero102', 'skill102', 1.0, 1);
INSERT INTO Hero VALUES (103, 1, 3, 1, 'icon103', '典韦', 1, 1200, 100, 60, 40, 1.5, 60, 5, 3, 2, '10000,12000,14000,16000', '10000,12000,14000,16000', '10000,11000,12000,13000', '10000,11000,12000,13000', 2, 3, '0', 1.5, '1,2,3,4', '1', '10,14,42', '3', 'hero103', 'skill103', 1.0, 1);
INSERT INTO Hero VALUES (105, 1, 4, 3, 'icon105', '郭嘉', 1, 840, 144, 30, 60, 1.5, 35, 6, 1, 3, '10000,12000,14000,16000', '10000,12000,14000,16000', '10000,11000,12000,13000', '10000,11000,12000,13000', 5, 2, 'magic', 2.0, '1,2,3,4', '0', '4,12,23', '4', 'hero105', 'skill105', 1.0, 1);
INSERT INTO Hero VALUES (107, 1, 4, 2, 'icon107', '张辽', 1, 960, 132, 36, 48, 1.5, 40, 6, 2, 2, '10000,12000,14000,16000', '10000,12000,14000,16000', '10000,11000,12000,13000', '10000,11000,12000,13000', 4, 2, 'arrow', 2.0, '1,2,3,4', '0', '3,13,51,33', '7', 'hero107', 'skill107', 1.0, 1);
INSERT INTO Hero VALUES (109, 1, 4, 3, 'icon109', '甄姬', 2, 840, 144, 30, 60, 1.5, 35, 6, 1, 3, '10000,12000,14000,16000', '10000,12000,14000,16000', '10000,11000,12000,13000', '10000,11000,12000,13000', 5, 2, 'magic', 2.0, '1,2,3,4', '0', '5,22', '8', 'hero109', 'skill109', 1.0, 1);
INSERT INTO Hero VALUES (201, 2, 5, 1, 'icon201', '刘备', 1, 1800, 150, 90, 60, 1.5, 60, 5, 3, 2, '10000,12000,14000,16000', '10000,12000,14000,16000', '10000,11000,12000,13000', '10000,11000,12000,13000', 1, 3, '0', 1.5, '1,2,3,4', '2', '7,11,22', '6', 'hero201', 'skill201', 1.0, 1);
INSERT INTO Hero VALUES (202, 2, 4, 2, 'icon202', '黄忠', 1, 960, 132, 36, 48, 1.5, 40, 6, 2, 2, '10000,12000,14000,16000', '10000,12000,14000,16000', '10000,11000,12000,13000', '10000,11000,12000,13000', 4, 2, 'arrow', 2.0, '1,2,3,4', '0', '3,13,51', '7', 'hero202', 'skill202', 1.0, 1);
INSERT INTO Hero VALUES (203, 2, 4, 1, 'icon203', '张飞', 1, 1440, 120, 72, 48, 1.5, 60, 5, 3, 2, '10000,12000,14000,16000', '10000,12000,14000,16000', '10000,11000,12000,13000', '10000,11000,12000,13000', 2, 3, '0', 1.5, '1,2,3,4', '2', '6,24,31', '5', 'hero203', 'skill203', 1.0, 1);
INSERT INTO Hero VALUES (204, 2, 3, 3, 'icon204', '黄月英', 2, 700, 120, 25, 50, 1.5, 35, 6, 1, 3, '10000,12000,14000,16000', '10000,12000,14000,16000', '10000,11000,12000,13000', '10000,11000,12000,13000', 5, 2, 'magic', 2.0, '1,2,3,4', '0', '8,12', '4', 'hero204', 'skill204', 1.0, 1);
INSERT INTO Hero VALUES (209, 2, 5, 3, 'icon209', '诸葛亮', 1, 1050, 180, 37, 75, 1.5, 35, 6, 1, 3, '10000,12000,14000,16000', '10000,12000,14000,16000', '10000,11000,12000,13000', '10000,11000,12000,13000', 5, 2, 'magic', 2.0, '1,2,3,4', '0', '2,23,33', '4,8', 'hero209', 'skill209', 1.0, 1);
INSERT INTO Hero VALUES (210, 2, 3, 1, 'icon210', '魏延', 1, 1200, 100, 60, 40, 1.5, 60, 5, 3, 2, '10000,12000,14000,16000', '10000,12000,14000,16000', '10000,11000,12000,13000', '10000,11000,12000,13000', 1, 3, '0', 1.5, '1,2,3,4', '0', '10,21', '1', 'hero210', 'skill210', 1.0, 1);
INSERT INTO Hero VALUES (301, 3, 5, 1, 'icon301', '孙权', 1, 1800, 150, 90, 60, 1.5, 60, 5, 3, 2, '10000,12000,14000,16000', '10000,12000,14000,16000', '10000,11000,12000,13000', '10000,11000,12000,13000', 3, 3, '0', 1.5, '1,2,3,4', '0', '7,14,41', '6', 'hero301', 'skill301', 1.0, 1);
INSERT INTO Hero VALUES (302, 3, 4, 3, 'icon302', '周瑜', 1, 840, 144, 30, 60, 1.5, 35, 6, 1, 3, '10000,12000,14000,16000', '10000,12000,14000,16000', '10000,11000,12000,13000', '10000,11000,12000,13000', 5, 2, 'magic', 2.0, '1,2,3,4', '0', '2,12', '5', 'hero302', 'skill302', 1.0, 1);
INSERT INTO Hero VALUES (303, 3, 4, 2, 'icon303', '孙尚香', 2, 960, 132, 36, 48, 1.5, 40, 6, 2, 2, '10000,12000,14000,16000', '10000,12000,14000,16000', '10000,11000,12000,13000', '10000,11000,12000,13000', 4, 2, 'arrow', 2.0, '1,2,3,4', '0', '3,13', '7', 'hero303', 'skill303', 1.0, 1);
INSERT INTO Hero VALUES (304, 3, 3, 1, 'icon304', '甘宁', 1, 1200, 100, 60, 40, 1.5, 60, 5, 3, 2, '10000,12000,14000,16000', '10000,12000,14000,16000', '10000,11000,12000,13000', '10000,11000,12000,13000', 1, 3, '0', 1.5, '1,2,3,4', '0', '1,21', '1', 'hero304', 'skill304', 1.0, 1);
INSERT INTO Hero VALUES (401, 4, 5, 1, 'icon401', '吕布', 1, 1800, 150, 90, 60, 1.5, 60, 5, 3, 2, '10000,12000,14000,16000', '10000,12000,14000,16000', '10000,11000,12000,13000', '10000,11000,12000,13000', 3, 3, '0', 1.5, '1,2,3,4', '0', '1,24,32', '5,7', 'hero401', 'skill401', 1.0, 1);
INSERT INTO Hero VALUES (402, 4, 4, 3, 'icon402', '貂蝉', 2, 840, 144, 30, 60, 1.5, 35, 6, 1, 3, '10000,12000,14000,16000', '10000,12000,14000,16000', '10000,11000,12000,13000', '10000,11000,12000,13000', 5, 2, 'magic', 2.0, '1,2,3,4', '0', '9,22', '8', 'hero402', 'skill402', 1.0, 1);
INSERT INTO Hero VALUES (403, 4, 3, 1, 'icon403', '华雄', 1, 1200, 100, 60, 40, 1.5, 60, 5, 3, 2, '10000,12000,14000,16000', '10000,12000,14000,16000', '10000,11000,12000,13000', '10000,11000,12000,13000', 2, 3, '0', 1.5, '1,2,3,4', '0', '6,42', '2', 'hero403', 'skill403', 1.0, 1);
INSERT INTO Hero VALUES (601, 4, 5, 3, 'icon601', '张角', 1, 1050, 180, 37, 75, 1.5, 35, 6, 1, 3, '10000,12000,14000,16000', '10000,12000,14000,16000', '10000,11000,12000,13000', '10000,11000,12000,13000', 5, 2, 'magic', 2.0, '1,2,3,4', '0', '4,23,41', '4', 'hero601', 'skill601', 1.0, 1);
INSERT INTO Hero VALUES (1001, 0, 5, 4, 'icon1001', '天机星', 1, 5000, 100, 0, 0, 1.5, 0, 0, 0, 0, '10000,10000,10000,10000', '10000,10000,10000,10000', '10000,10000,10000,10000', '10000,10000,10000,10000', 0, 0, 'bow02', 3.0, '0', '0', '0', '0', 'hero1001', 'skill1001', 1.0, 0);
INSERT INTO Hero VALUES (1002, 0, 5, 4, 'icon1002', '天魁星', 1, 5000, 100, 0, 0, 1.5, 0, 0, 0, 0, '10000,10000,10000,10000', '10000,10000,10000,10000', '10000,10000,10000,10000', '10000,10000,10000,10000', 0, 0, 'bow02', 3.0, '0', '0', '0', '0', 'hero1002', 'skill1002', 1.0, 0);
INSERT INTO Hero VALUES (1003, 0, 5, 4, 'icon1003', '天罡星', 1, 5000, 100, 0, 0, 1.5, 0, 0, 0, 0, '10000,10000,10000,10000', '10000,10000,10000,10000', '10000,10000,10000,10000', '10000,10000,10000,10000', 0, 0, 'bow02', 3.0, '0', '0', '0', '0', 'hero1003', 'skill1003', 1.0, 0);

-- 大能命星：每阶名字、攻击、每级攻击、每阶攻击、每阶目标数、30 级的升级价格、解锁元宝、10 级和 20 级升阶材料（ID-数量）
CREATE TABLE SpecialHero (
  "ID" INTEGER,
  "Name" TEXT,
  "Att" INTEGER,
  "AttLv" INTEGER,
  "AttStep" INTEGER,
  "AttNum" TEXT,
  "AttackCD" REAL,
  "LvUpPrice" TEXT,
  "UnlockPrice" INTEGER,
  "Metiarial10" TEXT,
  "Metiarial20" TEXT
);
INSERT INTO SpecialHero VALUES (1, '天机星,天魁星,天罡星', 100, 10, 200, '1,2,3', 3.0, '500,600,700,800,900,1000,1100,1200,1300,1400,1500,1600,1700,1800,1900,2000,2100,2200,2300,2400,2500,2600,2700,2800,2900,3000,3100,3200,3300,3400', 100, '22-5', '23-5');

-- 固有装备：属性类型（AddType）、基础值、每阶每级增加、每阶增加万分比、每阶两次激活材料 ID 和数量、每阶名字和图标
CREATE TABLE FixedEquip (
  "ID" INTEGER,
  "AddType" INTEGER,
  "Add" INTEGER,
  "AddLv" TEXT,
  "AddStep" TEXT,
  "MetiarialID" TEXT,
  "MetiarialCount" TEXT,
  "Name" TEXT,
  "Icon" TEXT
);
INSERT INTO FixedEquip VALUES (1, 2, 20, '2,3,4,5', '500,1000,1500,2000', '1,2,3,4,5,6,7,8', '2,2,3,3,4,4,5,5', '铁剑,钢剑,宝剑,神剑', 'fe_w1,fe_w2,fe_w3,fe_w4');
INSERT INTO FixedEquip VALUES (2, 3, 15, '1,2,3,4', '500,1000,1500,2000', '2,1,4,3,6,5,8,7', '2,2,3,3,4,4,5,5', '皮甲,铁甲,明光甲,龙鳞甲', 'fe_a1,fe_a2,fe_a3,fe_a4');
INSERT INTO FixedEquip VALUES (3, 4, 15, '1,2,3,4', '500,1000,1500,2000', '1,2,3,4,5,6,7,8', '2,2,3,3,4,4,5,5', '布冠,铁盔,金盔,紫金冠', 'fe_h1,fe_h2,fe_h3,fe_h4');
INSERT INTO FixedEquip VALUES (4, 1, 200, '20,30,40,50', '500,1000,1500,2000', '2,1,4,3,6,5,8,7', '2,2,3,3,4,4,5,5', '驽马,良驹,宝马,神驹', 'fe_m1,fe_m2,fe_m3,fe_m4');

-- 固有装备升级价格：每行一个等级（1-100），Price 依次为 蓝、紫、橙、红 品质
CREATE TABLE FixedEquipPrice (
  "ID" INTEGER,
  "Price" TEXT
);
INSERT INTO FixedEquipPrice VALUES (1, '100,150,200,300');
INSERT INTO FixedEquipPrice VALUES (2, '200,300,400,600');
INSERT INTO FixedEquipPrice VALUES (3, '300,450,600,900');
INSERT INTO FixedEquipPrice VALUES (4, '400,600,800,1200');
INSERT INTO FixedEquipPrice VALUES (5, '500,750,1000,1500');
INSERT INTO FixedEquipPrice VALUES (6, '600,900,1200,1800');
INSERT INTO FixedEquipPrice VALUES (7, '700,1050,1400,2100');
INSERT INTO FixedEquipPrice VALUES (8, '800,1200,1600,2400');
INSERT INTO FixedEquipPrice VALUES (9, '900,1350,1800,2700');
INSERT INTO FixedEquipPrice VALUES (10, '1000,1500,2000,3000');
INSERT INTO FixedEquipPrice VALUES (11, '1100,1650,2200,3300');
INSERT INTO FixedEquipPrice VALUES (12, '1200,1800,2400,3600');
INSERT INTO FixedEquipPrice VALUES (13, '1300,1950,2600,3900');
INSERT INTO FixedEquipPrice VALUES (14, '1400,2100,2800,4200');
INSERT INTO FixedEquipPrice VALUES (15, '1500,2250,3000,4500');
INSERT INTO FixedEquipPrice VALUES (16, '1600,2400,3200,4800');
INSERT INTO FixedEquipPrice VALUES (17, '1700,2550,3400,5100');
INSERT INTO FixedEquipPrice VALUES (18, '1800,2700,3600,5400');
INSERT INTO FixedEquipPrice VALUES (19, '1900,2850,3800,5700');
INSERT INTO FixedEquipPrice VALUES (20, '2000,3000,4000,6000');
INSERT INTO FixedEquipPrice VALUES (21, '2100,3150,4200,6300');
INSERT INTO FixedEquipPrice VALUES (22, '2200,3300,4400,6600');
INSERT INTO FixedEquipPrice VALUES (23, '2300,3450,4600,6900');
INSERT INTO FixedEquipPrice VALUES (24, '2400,3600,4800,7200');
INSERT INTO FixedEquipPrice VALUES (25, '2500,3750,5000,7500');
INSERT INTO FixedEquipPrice VALUES (26, '2600,3900,5200,7800');
INSERT INTO FixedEquipPrice VALUES (27, '2700,4050,5400,8100');
INSERT INTO FixedEquipPrice VALUES (28, '2800,4200,5600,8400');
INSERT INTO FixedEquipPrice VALUES (29, '2900,4350,5800,8700');
INSERT INTO FixedEquipPrice VALUES (30, '3000,4500,6000,9000');
INSERT INTO FixedEquipPrice VALUES (31, '3100,4650,6200,9300');
INSERT INTO FixedEquipPrice VALUES (32, '3200,4800,6400,9600');
INSERT INTO FixedEquipPrice VALUES (33, '3300,4950,6600,9900');
INSERT INTO FixedEquipPrice VALUES (34, '3400,5100,6800,10200');
INSERT INTO FixedEquipPrice VALUES (35, '3500,5250,7000,10500');
INSERT INTO FixedEquipPrice VALUES (36, '3600,5400,7200,10800');
INSERT INTO FixedEquipPrice VALUES (37, '3700,5550,7400,11100');
INSERT INTO FixedEquipPrice VALUES (38, '3800,5700,7600,11400');
INSERT INTO FixedEquipPrice VALUES (39, '3900,5850,7800,11700');
INSERT INTO FixedEquipPrice VALUES (40, '4000,6000,8000,12000');
INSERT INTO FixedEquipPrice VALUES (41, '4100,6150,8200,12300');
INSERT INTO FixedEquipPrice VALUES (42, '4200,6300,8400,12600');
INSERT INTO FixedEquipPrice VALUES (43, '4300,6450,8600,12900');
INSERT INTO FixedEquipPrice VALUES (44, '4400,6600,8800,13200');
INSERT INTO FixedEquipPrice VALUES (45, '4500,6750,9000,13500');
INSERT INTO FixedEquipPrice VALUES (46, '4600,6900,9200,13800');
INSERT INTO FixedEquipPrice VALUES (47, '4700,7050,9400,14100');
INSERT INTO FixedEquipPrice VALUES (48, '4800,7200,9600,14400');
INSERT INTO FixedEquipPrice VALUES (49, '4900,7350,9800,14700');
INSERT INTO FixedEquipPrice VALUES (50, '5000,7500,10000,15000');
INSERT INTO FixedEquipPrice VALUES (51, '5100,7650,10200,15300');
INSERT INTO FixedEquipPrice VALUES (52, '5200,7800,10400,15600');
INSERT INTO FixedEquipPrice VALUES (53, '5300,7950,10600,15900');
INSERT INTO FixedEquipPrice VALUES (54, '5400,8100,10800,16200');
INSERT INTO FixedEquipPrice VALUES (55, '5500,8250,11000,16500');
INSERT INTO FixedEquipPrice VALUES (56, '5600,8400,11200,16800');
INSERT INTO FixedEquipPrice VALUES (57, '5700,8550,11400,17100');
INSERT INTO FixedEquipPrice VALUES (58, '5800,8700,11600,17400');
INSERT INTO FixedEquipPrice VALUES (59, '5900,8850,11800,17700');
INSERT INTO FixedEquipPrice VALUES (60, '6000,9000,12000,18000');
INSERT INTO FixedEquipPrice VALUES (61, '6100,9150,12200,18300');
INSERT INTO FixedEquipPrice VALUES (62, '6200,9300,12400,18600');
INSERT INTO FixedEquipPrice VALUES (63, '6300,9450,12600,18900');
INSERT INTO FixedEquipPrice VALUES (64, '6400,9600,12800,19200');
INSERT INTO FixedEquipPrice VALUES (65, '6500,9750,13000,19500');
INSERT INTO FixedEquipPrice VALUES (66, '6600,9900,13200,19800');
INSERT INTO FixedEquipPrice VALUES (67, '6700,10050,13400,20100');
INSERT INTO FixedEquipPrice VALUES (68, '6800,10200,13600,20400');
INSERT INTO FixedEquipPrice VALUES (69, '6900,10350,13800,20700');
INSERT INTO FixedEquipPrice VALUES (70, '7000,10500,14000,21000');
INSERT INTO FixedEquipPrice VALUES (71, '7100,10650,14200,21300');
INSERT INTO FixedEquipPrice VALUES (72, '7200,10800,14400,21600');
INSERT INTO FixedEquipPrice VALUES (73, '7300,10950,14600,21900');
INSERT INTO FixedEquipPrice VALUES (74, '7400,11100,14800,22200');
INSERT INTO FixedEquipPrice VALUES (75, '7500,11250,15000,22500');
INSERT INTO FixedEquipPrice VALUES (76, '7600,11400,15200,22800');
INSERT INTO FixedEquipPrice VALUES (77, '7700,11550,15400,23100');
INSERT INTO FixedEquipPrice VALUES (78, '7800,11700,15600,23400');
INSERT INTO FixedEquipPrice VALUES (79, '7900,11850,15800,23700');
INSERT INTO FixedEquipPrice VALUES (80, '8000,12000,16000,24000');
INSERT INTO FixedEquipPrice VALUES (81, '8100,12150,16200,24300');
INSERT INTO FixedEquipPrice VALUES (82, '8200,12300,16400,24600');
INSERT INTO FixedEquipPrice VALUES (83, '8300,12450,16600,24900');
INSERT INTO FixedEquipPrice VALUES (84, '8400,12600,16800,25200');
INSERT INTO FixedEquipPrice VALUES (85, '8500,12750,17000,25500');
INSERT INTO FixedEquipPrice VALUES (86, '8600,12900,17200,25800');
INSERT INTO FixedEquipPrice VALUES (87, '8700,13050,17400,26100');
INSERT INTO FixedEquipPrice VALUES (88, '8800,13200,17600,26400');
INSERT INTO FixedEquipPrice VALUES (89, '8900,13350,17800,26700');
INSERT INTO FixedEquipPrice VALUES (90, '9000,13500,18000,27000');
INSERT INTO FixedEquipPrice VALUES (91, '9100,13650,18200,27300');
INSERT INTO FixedEquipPrice VALUES (92, '9200,13800,18400,27600');
INSERT INTO FixedEquipPrice VALUES (93, '9300,13950,18600,27900');
INSERT INTO FixedEquipPrice VALUES (94, '9400,14100,18800,28200');
INSERT INTO FixedEquipPrice VALUES (95, '9500,14250,19000,28500');
INSERT INTO FixedEquipPrice VALUES (96, '9600,14400,19200,28800');
INSERT INTO FixedEquipPrice VALUES (97, '9700,14550,19400,29100');
INSERT INTO FixedEquipPrice VALUES (98, '9800,14700,19600,29400');
INSERT INTO FixedEquipPrice VALUES (99, '9900,14850,19800,29700');
INSERT INTO FixedEquipPrice VALUES (100, '10000,15000,20000,30000');

-- 缘分：武将、装备（0 为没有）、加成类型和数值（一一对应）
CREATE TABLE Fate (
  "ID" INTEGER,
  "Name" TEXT,
  "Des" TEXT,
  "HeroID" TEXT,
  "EquipID" INTEGER,
  "AddType" TEXT,
  "Add" TEXT
);
INSERT INTO Fate VALUES (1, '魏武之强', '曹操、夏侯惇、典韦同时上阵，攻击提升', '101,102,103', 0, '6', '1000');
INSERT INTO Fate VALUES (2, '桃园结义', '刘备、张飞同时上阵，生命提升', '201,203', 0, '5', '1000');
INSERT INTO Fate VALUES (3, '倚天', '曹操装备倚天剑，攻击和物防提升', '101', 3, '2,3', '50,30');

-- 技能：伤害和回复为攻击的百分比；HitFx、Weapon 为 0 表示没有；强化技能（UseType 8）的 TargetValue 是被强化技能的 ID
CREATE TABLE Skill (
  "ID" INTEGER,
  "Name" TEXT,
  "Icon" TEXT,
  "Des" TEXT,
  "DesDetail" TEXT,
  "DamageType" INTEGER,
  "DamageValue" INTEGER,
  "TargetType" INTEGER,
  "TargetValue" REAL,
  "BuffType" INTEGER,
  "BuffValue" INTEGER,
  "BuffTime" REAL,
  "UseType" INTEGER,
  "UseValue" INTEGER,
  "HitFx" TEXT,
  "Weapon" TEXT
);
INSERT INTO Skill VALUES (1, '横扫千军', 'skill01', '对周围敌人造成伤害', '对周围敌人造成伤害', 1, 200, 5, 2.5, 0, 0, 0, 0, 0, 'hit01', '0');
INSERT INTO Skill VALUES (2, '烈焰', 'skill02', '火球攻击目标部队并灼烧', '火球攻击目标部队并灼烧', 1, 150, 4, 1, 26, 3, 6, 0, 0, 'hit01', 'fireball');
INSERT INTO Skill VALUES (3, '万箭齐发', 'skill03', '攻击随机两支敌方部队', '攻击随机两支敌方部队', 1, 120, 7, 2, 0, 0, 0, 0, 0, 'hit01', '0');
INSERT INTO Skill VALUES (4, '天雷', 'skill04', '落雷攻击目标武将并眩晕', '落雷攻击目标武将并眩晕', 1, 150, 3, 1, 25, 0, 2, 0, 0, 'hit01', 'thunder');
INSERT INTO Skill VALUES (5, '青囊', 'skill05', '回复血量最少的两支己方部队', '回复血量最少的两支己方部队', 2, 150, 12, 2, 0, 0, 0, 0, 0, 'heal01', '0');
INSERT INTO Skill VALUES (6, '猛击', 'skill06', '重击目标部队并降低其物防', '重击目标部队并降低其物防', 1, 250, 4, 1, 18, 20, 8, 0, 0, 'hit01', '0');
INSERT INTO Skill VALUES (7, '鼓舞', 'skill07', '提升自己部队的攻击', '提升自己部队的攻击', 3, 0, 2, 1, 2, 30, 10, 0, 0, '0', '0');
INSERT INTO Skill VALUES (8, '毒雾', 'skill08', '攻击同一行的敌人并使其中毒', '攻击同一行的敌人并使其中毒', 1, 100, 11, 1, 23, 3, 6, 0, 0, 'hit01', '0');
INSERT INTO Skill VALUES (9, '铁壁', 'skill09', '为自己和一支己方部队加护盾', '为自己和一支己方部队加护盾', 3, 0, 13, 2, 5, 30, 8, 0, 0, '0', '0');
INSERT INTO Skill VALUES (10, '破阵', 'skill10', '攻击前排两支敌方部队', '攻击前排两支敌方部队', 1, 180, 9, 2, 0, 0, 0, 0, 0, 'hit01', '0');
INSERT INTO Skill VALUES (11, '坚守', 'skill11', '开战时提升自己部队的物防', '开战时提升自己部队的物防', 3, 0, 2, 1, 3, 20, 15, 1, 0, '0', '0');
INSERT INTO Skill VALUES (12, '同仇', 'skill12', '开战时提升同阵营武将的攻击', '开战时提升同阵营武将的攻击', 3, 0, 14, 0, 2, 10, 20, 1, 0, '0', '0');
INSERT INTO Skill VALUES (13, '先声夺人', 'skill13', '开战时射向一名敌将', '开战时射向一名敌将', 1, 80, 6, 1, 0, 0, 0, 1, 0, 'hit01', 'arrow');
INSERT INTO Skill VALUES (14, '同袍', 'skill14', '每有一名同阵营武将，自己部队生命提升', '每有一名同阵营武将，自己部队生命提升', 3, 0, 2, 1, 1, 5, 999, 7, 0, '0', '0');
INSERT INTO Skill VALUES (21, '连斩', 'skill21', '每 8 秒攻击目标部队', '每 8 秒攻击目标部队', 1, 120, 4, 1, 0, 0, 0, 2, 8, 'hit01', '0');
INSERT INTO Skill VALUES (22, '回春', 'skill22', '每 10 秒回复自己和一支己方部队', '每 10 秒回复自己和一支己方部队', 2, 60, 13, 2, 0, 0, 0, 2, 10, 'heal01', '0');
INSERT INTO Skill VALUES (23, '清心', 'skill23', '每 12 秒清除自己部队的负面效果', '每 12 秒清除自己部队的负面效果', 3, 0, 2, 1, 27, 0, 0, 2, 12, '0', '0');
INSERT INTO Skill VALUES (24, '重创', 'skill24', '每 9 秒重击目标武将，额外损失生命', '每 9 秒重击目标武将，额外损失生命', 1, 100, 3, 1, 28, 5, 0, 2, 9, 'hit01', '0');
INSERT INTO Skill VALUES (31, '背水', 'skill31', '自己血量低于 30% 时物防提升', '自己血量低于 30% 时物防提升', 3, 0, 1, 1, 3, 30, 0, 3, 30, '0', '0');
INSERT INTO Skill VALUES (32, '乘胜', 'skill32', '目标血量低于 50% 时伤害提升', '目标血量低于 50% 时伤害提升', 3, 0, 1, 1, 8, 20, 0, 4, 50, '0', '0');
INSERT INTO Skill VALUES (33, '锐气', 'skill33', '目标血量不低于 80% 时暴击提升', '目标血量不低于 80% 时暴击提升', 3, 0, 1, 1, 10, 20, 0, 5, 80, '0', '0');
INSERT INTO Skill VALUES (41, '不屈', 'skill41', '阵亡时无敌 3 秒并复活', '阵亡时无敌 3 秒并复活', 3, 0, 1, 1, 6, 0, 3, 6, 0, '0', '0');
INSERT INTO Skill VALUES (42, '玉碎', 'skill42', '阵亡时对周围敌人造成伤害', '阵亡时对周围敌人造成伤害', 1, 150, 5, 2, 0, 0, 0, 6, 0, 'hit01', '0');
INSERT INTO Skill VALUES (51, '箭雨', 'skill51', '万箭齐发多攻击一支部队', '万箭齐发多攻击一支部队', 0, 0, 1, 3, 14, 1, 0, 8, 0, '0', '0');

-- 天赋：Type 为 AddType
CREATE TABLE Talent (
  "ID" INTEGER,
  "Name" TEXT,
  "Icon" TEXT,
  "Des" TEXT,
  "DesSmall" TEXT,
  "Type" INTEGER,
  "Value" INTEGER
);
INSERT INTO Talent VALUES (1, '勇猛', 'talent01', '攻击增加 20', '攻击+20', 2, 20);
INSERT INTO Talent VALUES (2, '坚韧', 'talent02', '生命增加 200', '生命+200', 1, 200);
INSERT INTO Talent VALUES (3, '铁甲', 'talent03', '物防增加 15', '物防+15', 3, 15);
INSERT INTO Talent VALUES (4, '灵慧', 'talent04', '法防增加 15', '法防+15', 4, 15);
INSERT INTO Talent VALUES (5, '神力', 'talent05', '攻击提升 10%', '攻击+10%', 6, 1000);
INSERT INTO Talent VALUES (6, '体魄', 'talent06', '生命提升 10%', '生命+10%', 5, 1000);
INSERT INTO Talent VALUES (7, '锐眼', 'talent07', '暴击率增加 10%', '暴击+10%', 9, 10);
INSERT INTO Talent VALUES (8, '灵巧', 'talent08', '闪避率增加 10%', '闪避+10%', 10, 10);

-- 兵种：Type 1刀 2枪 3骑 4弓 5术；Weapon 为 0 表示近战
CREATE TABLE Soldier (
  "ID" INTEGER,
  "Name" TEXT,
  "Type" INTEGER,
  "Weapon" TEXT
);
INSERT INTO Soldier VALUES (1, '刀兵', 1, '0');
INSERT INTO Soldier VALUES (2, '枪兵', 2, '0');
INSERT INTO Soldier VALUES (3, '骑兵', 3, '0');
INSERT INTO Soldier VALUES (4, '弓兵', 4, 'arrow');
INSERT INTO Soldier VALUES (5, '术士', 5, 'magic');

-- 武将训练：每行一个等级（1-100），升到下一级的分钟数和立即完成的元宝
CREATE TABLE HeroUpdate (
  "ID" INTEGER,
  "Time" REAL,
  "QuickPrice" INTEGER
);
INSERT INTO HeroUpdate VALUES (1, 2.0, 5);
INSERT INTO HeroUpdate VALUES (2, 4.0, 10);
INSERT INTO HeroUpdate VALUES (3, 6.0, 15);
INSERT INTO HeroUpdate VALUES (4, 8.0, 20);
INSERT INTO HeroUpdate VALUES (5, 10.0, 25);
INSERT INTO HeroUpdate VALUES (6, 12.0, 30);
INSERT INTO HeroUpdate VALUES (7, 14.0, 35);
INSERT INTO HeroUpdate VALUES (8, 16.0, 40);
INSERT INTO HeroUpdate VALUES (9, 18.0, 45);
INSERT INTO HeroUpdate VALUES (10, 20.0, 50);
INSERT INTO HeroUpdate VALUES (11, 22.0, 55);
INSERT INTO HeroUpdate VALUES (12, 24.0, 60);
INSERT INTO HeroUpdate VALUES (13, 26.0, 65);
INSERT INTO HeroUpdate VALUES (14, 28.0, 70);
INSERT INTO HeroUpdate VALUES (15, 30.0, 75);
INSERT INTO HeroUpdate VALUES (16, 32.0, 80);
INSERT INTO HeroUpdate VALUES (17, 34.0, 85);
INSERT INTO HeroUpdate VALUES (18, 36.0, 90);
INSERT INTO HeroUpdate VALUES (19, 38.0, 95);
INSERT INTO HeroUpdate VALUES (20, 40.0, 100);
INSERT INTO HeroUpdate VALUES (21, 42.0, 105);
INSERT INTO HeroUpdate VALUES (22, 44.0, 110);
INSERT INTO HeroUpdate VALUES (23, 46.0, 115);
INSERT INTO HeroUpdate VALUES (24, 48.0, 120);
INSERT INTO HeroUpdate VALUES (25, 50.0, 125);
INSERT INTO HeroUpdate VALUES (26, 52.0, 130);
INSERT INTO HeroUpdate VALUES (27, 54.0, 135);
INSERT INTO HeroUpdate VALUES (28, 56.0, 140);
INSERT INTO HeroUpdate VALUES (29, 58.0, 145);
INSERT INTO HeroUpdate VALUES (30, 60.0, 150);
INSERT INTO HeroUpdate VALUES (31, 62.0, 155);
INSERT INTO HeroUpdate VALUES (32, 64.0, 160);
INSERT INTO HeroUpdate VALUES (33, 66.0, 165);
INSERT INTO HeroUpdate VALUES (34, 68.0, 170);
INSERT INTO HeroUpdate VALUES (35, 70.0, 175);
INSERT INTO HeroUpdate VALUES (36, 72.0, 180);
INSERT INTO HeroUpdate VALUES (37, 74.0, 185);
INSERT INTO HeroUpdate VALUES (38, 76.0, 190);
INSERT INTO HeroUpdate VALUES (39, 78.0, 195);
INSERT INTO HeroUpdate VALUES (40, 80.0, 200);
INSERT INTO HeroUpdate VALUES (41, 82.0, 205);
INSERT INTO HeroUpdate VALUES (42, 84.0, 210);
INSERT INTO HeroUpdate VALUES (43, 86.0, 215);
INSERT INTO HeroUpdate VALUES (44, 88.0, 220);
INSERT INTO HeroUpdate VALUES (45, 90.0, 225);
INSERT INTO HeroUpdate VALUES (46, 92.0, 230);
INSERT INTO HeroUpdate VALUES (47, 94.0, 235);
INSERT INTO HeroUpdate VALUES (48, 96.0, 240);
INSERT INTO HeroUpdate VALUES (49, 98.0, 245);
INSERT INTO HeroUpdate VALUES (50, 100.0, 250);
INSERT INTO HeroUpdate VALUES (51, 102.0, 255);
INSERT INTO HeroUpdate VALUES (52, 104.0, 260);
INSERT INTO HeroUpdate VALUES (53, 106.0, 265);
INSERT INTO HeroUpdate VALUES (54, 108.0, 270);
INSERT INTO HeroUpdate VALUES (55, 110.0, 275);
INSERT INTO HeroUpdate VALUES (56, 112.0, 280);
INSERT INTO HeroUpdate VALUES (57, 114.0, 285);
INSERT INTO HeroUpdate VALUES (58, 116.0, 290);
INSERT INTO HeroUpdate VALUES (59, 118.0, 295);
INSERT INTO HeroUpdate VALUES (60, 120.0, 300);
INSERT INTO HeroUpdate VALUES (61, 122.0, 305);
INSERT INTO HeroUpdate VALUES (62, 124.0, 310);
INSERT INTO HeroUpdate VALUES (63, 126.0, 315);
INSERT INTO HeroUpdate VALUES (64, 128.0, 320);
INSERT INTO HeroUpdate VALUES (65, 130.0, 325);
INSERT INTO HeroUpdate VALUES (66, 132.0, 330);
INSERT INTO HeroUpdate VALUES (67, 134.0, 335);
INSERT INTO HeroUpdate VALUES (68, 136.0, 340);
INSERT INTO HeroUpdate VALUES (69, 138.0, 345);
INSERT INTO HeroUpdate VALUES (70, 140.0, 350);
INSERT INTO HeroUpdate VALUES (71, 142.0, 355);
INSERT INTO HeroUpdate VALUES (72, 144.0, 360);
INSERT INTO HeroUpdate VALUES (73, 146.0, 365);
INSERT INTO HeroUpdate VALUES (74, 148.0, 370);
INSERT INTO HeroUpdate VALUES (75, 150.0, 375);
INSERT INTO HeroUpdate VALUES (76, 152.0, 380);
INSERT INTO HeroUpdate VALUES (77, 154.0, 385);
INSERT INTO HeroUpdate VALUES (78, 156.0, 390);
INSERT INTO HeroUpdate VALUES (79, 158.0, 395);
INSERT INTO HeroUpdate VALUES (80, 160.0, 400);
INSERT INTO HeroUpdate VALUES (81, 162.0, 405);
INSERT INTO HeroUpdate VALUES (82, 164.0, 410);
INSERT INTO HeroUpdate VALUES (83, 166.0, 415);
INSERT INTO HeroUpdate VALUES (84, 168.0, 420);
INSERT INTO HeroUpdate VALUES (85, 170.0, 425);
INSERT INTO HeroUpdate VALUES (86, 172.0, 430);
INSERT INTO HeroUpdate VALUES (87, 174.0, 435);
INSERT INTO HeroUpdate VALUES (88, 176.0, 440);
INSERT INTO HeroUpdate VALUES (89, 178.0, 445);
INSERT INTO HeroUpdate VALUES (90, 180.0, 450);
INSERT INTO HeroUpdate VALUES (91, 182.0, 455);
INSERT INTO HeroUpdate VALUES (92, 184.0, 460);
INSERT INTO HeroUpdate VALUES (93, 186.0, 465);
INSERT INTO HeroUpdate VALUES (94, 188.0, 470);
INSERT INTO HeroUpdate VALUES (95, 190.0, 475);
INSERT INTO HeroUpdate VALUES (96, 192.0, 480);
INSERT INTO HeroUpdate VALUES (97, 194.0, 485);
INSERT INTO HeroUpdate VALUES (98, 196.0, 490);
INSERT INTO HeroUpdate VALUES (99, 198.0, 495);
INSERT INTO HeroUpdate VALUES (100, 200.0, 500);

-- 装备：AddType、AddValue、AddLvValue、AddStarValue 一一对应
CREATE TABLE Equip (
  "ID" INTEGER,
  "Name" TEXT,
  "Quality" INTEGER,
  "Country" INTEGER,
  "AddType" TEXT,
  "AddValue" TEXT,
  "AddLvValue" TEXT,
  "AddStarValue" TEXT,
  "Icon" TEXT,
  "Note" TEXT,
  "MetiarialID" TEXT,
  "MetiarialNum" TEXT
);
INSERT INTO Equip VALUES (1, '青釭剑', 3, 1, '2', '30', '3', '10', 'equip01', '锋利的宝剑', '1,3', '2,2');
INSERT INTO Equip VALUES (2, '的卢', 3, 2, '1', '300', '30', '100', 'equip02', '能跃过檀溪的骏马', '2,4', '2,2');
INSERT INTO Equip VALUES (3, '倚天剑', 4, 1, '2,6', '60,500', '6,50', '20,100', 'equip03', '曹操的佩剑', '3,5', '3,2');
INSERT INTO Equip VALUES (4, '丈八蛇矛', 4, 2, '2', '60', '6', '20', 'equip04', '张飞的长矛', '4,6', '3,2');
INSERT INTO Equip VALUES (5, '方天画戟', 5, 4, '2,9', '100,5', '10,0', '30,1', 'equip05', '吕布的兵器', '5,7', '3,2');
INSERT INTO Equip VALUES (6, '古锭刀', 5, 3, '2', '100', '10', '30', 'equip06', '孙坚的佩刀', '6,8', '3,2');
INSERT INTO Equip VALUES (7, '白银狮子', 3, 3, '3', '20', '2', '8', 'equip07', '坚固的护甲', '1,4', '2,2');
INSERT INTO Equip VALUES (8, '七星宝刀', 4, 4, '2', '55', '5', '18', 'equip08', '刺董之刀', '3,6', '3,2');

-- 材料
CREATE TABLE Metiarial (
  "ID" INTEGER,
  "Name" TEXT,
  "Quality" INTEGER,
  "Des" TEXT,
  "DesDetail" TEXT,
  "Icon" TEXT
);
INSERT INTO Metiarial VALUES (1, '粗布', 2, '常见的布料', '用于装备培养', 'material01');
INSERT INTO Metiarial VALUES (2, '木料', 2, '常见的木料', '用于装备培养', 'material02');
INSERT INTO Metiarial VALUES (3, '铁矿', 3, '冶炼兵器的矿石', '用于装备培养', 'material03');
INSERT INTO Metiarial VALUES (4, '皮革', 3, '坚韧的皮革', '用于装备培养', 'material04');
INSERT INTO Metiarial VALUES (5, '玄铁', 4, '稀有的玄铁', '用于装备培养', 'material05');
INSERT INTO Metiarial VALUES (6, '兽骨', 4, '猛兽的骨头', '用于装备培养', 'material06');
INSERT INTO Metiarial VALUES (7, '精金', 5, '珍贵的精金', '用于装备培养', 'material07');
INSERT INTO Metiarial VALUES (8, '龙鳞', 5, '传说中的龙鳞', '用于装备培养', 'material08');
INSERT INTO Metiarial VALUES (22, '命星石', 4, '大能命星升阶材料', '大能命星 10 级升阶', 'material22');
INSERT INTO Metiarial VALUES (23, '命星精魄', 5, '大能命星升阶材料', '大能命星 20 级升阶', 'material23');

-- 宝箱：Count 为数量范围（最少,最多），Equip 为装备宝箱、装备碎片宝箱里的装备 ID，Country 0 为不分阵营
CREATE TABLE Chest (
  "ID" INTEGER,
  "Name" TEXT,
  "Quality" INTEGER,
  "Type" INTEGER,
  "Des" TEXT,
  "DesDetail" TEXT,
  "Icon" TEXT,
  "Country" INTEGER,
  "Count" TEXT,
  "Equip" TEXT
);
INSERT INTO Chest VALUES (1, '小铜钱宝箱', 3, 1, '开出铜钱', '开出 500-1000 铜钱', 'chest01', 0, '500,1000', '0');
INSERT INTO Chest VALUES (2, '中铜钱宝箱', 4, 1, '开出铜钱', '开出 1000-2000 铜钱', 'chest02', 0, '1000,2000', '0');
INSERT INTO Chest VALUES (3, '大铜钱宝箱', 5, 1, '开出铜钱', '开出 2000-5000 铜钱', 'chest03', 0, '2000,5000', '0');
INSERT INTO Chest VALUES (4, '蓝色装备碎片箱', 3, 3, '开出蓝色装备碎片', '开出 3-5 个蓝色装备碎片', 'chest04', 0, '3,5', '1,2,7');
INSERT INTO Chest VALUES (5, '紫色装备碎片箱', 4, 3, '开出紫色装备碎片', '开出 3-5 个紫色装备碎片', 'chest05', 0, '3,5', '3,4,8');
INSERT INTO Chest VALUES (6, '橙色装备碎片箱', 5, 3, '开出橙色装备碎片', '开出 2-4 个橙色装备碎片', 'chest06', 0, '2,4', '5,6');
INSERT INTO Chest VALUES (7, '紫色装备箱', 4, 2, '开出一件紫色装备', '开出一件紫色装备', 'chest07', 0, '1,1', '3,4,8');
INSERT INTO Chest VALUES (8, '蓝色材料箱', 3, 4, '开出蓝色材料', '开出 2-4 个蓝色材料', 'chest08', 0, '2,4', '0');
INSERT INTO Chest VALUES (9, '紫色材料箱', 4, 4, '开出紫色材料', '开出 2-4 个紫色材料', 'chest09', 0, '2,4', '0');

-- 碎片合成：Count 第 n 个是 n 星升下一星（0 星为合成）要的碎片数
CREATE TABLE PieceCompose (
  "ID" INTEGER,
  "Quality" INTEGER,
  "Count" TEXT
);
INSERT INTO PieceCompose VALUES (1, 3, '10,20,30,50,80');
INSERT INTO PieceCompose VALUES (2, 4, '20,30,50,80,100');
INSERT INTO PieceCompose VALUES (3, 5, '30,50,80,100,150');

-- 主线关卡：HeroID/HeroLV/HeroStar 6 个位置；Addition 为 0 或每个位置 4 个万分比（生命,攻击,物防,法防）用 - 隔开；SpecialStep/SpecialLV 为 3 个大能命星位置（阶为 0 表示没有）；奖励 类型,ID,最少-最多，0 为没有
CREATE TABLE Level (
  "ID" INTEGER,
  "bestHero" INTEGER,
  "LookLeft" INTEGER,
  "Name" TEXT,
  "IsBig" INTEGER,
  "Note" TEXT,
  "HeroID" TEXT,
  "HeroLV" TEXT,
  "HeroStar" TEXT,
  "Addition" TEXT,
  "SpecialStep" TEXT,
  "SpecialLV" TEXT,
  "Reward1" TEXT,
  "Reward2" TEXT,
  "Reward3" TEXT
);
INSERT INTO Level VALUES (1, 403, 0, '黄巾起义', 0, '第1关', '403,304,0,0,0,0', '1,1,0,0,0,0', '0,0,0,0,0,0', '0', '0,0,0', '0,0,0', '1,0,100-200', '7,1,1-2', '0');
INSERT INTO Level VALUES (2, 210, 0, '广宗之战', 0, '第2关', '210,403,204,0,0,0', '2,2,2,0,0,0', '0,0,0,0,0,0', '0', '0,0,0', '0,0,0', '1,0,120-240', '7,2,1-2', '8,1,1-1');
INSERT INTO Level VALUES (3, 601, 1, '张角之乱', 1, '第3关', '403,304,210,601,0,0', '3,3,3,3,0,0', '0,0,0,0,0,0', '0', '0,0,0', '0,0,0', '1,0,200-400', '7,3,1-3', '6,3,1-1');
INSERT INTO Level VALUES (4, 402, 0, '黄巾余党', 0, '第4关', '210,304,402,0,0,0', '4,4,4,0,0,0', '0,0,0,0,0,0', '0', '0,0,0', '0,0,0', '1,0,150-300', '7,1,1-2', '0');
INSERT INTO Level VALUES (5, 601, 1, '平定黄巾', 1, '第5关', '403,210,304,402,204,601', '5,5,5,5,5,5', '1,1,1,1,1,1', '1000,1000,0,0-1000,1000,0,0-0,0,0,0-0,0,0,0-0,0,0,0-2000,2000,0,0', '0,0,0', '0,0,0', '2,0,20-30', '7,4,1-3', '7,22,1-1');
INSERT INTO Level VALUES (6, 401, 0, '虎牢关', 0, '第6关', '403,401,0,0,0,0', '6,6,0,0,0,0', '1,1,0,0,0,0', '0', '0,0,0', '0,0,0', '1,0,200-400', '7,3,1-2', '0');
INSERT INTO Level VALUES (7, 303, 1, '汜水关', 0, '第7关', '304,303,204,0,0,0', '7,7,7,0,0,0', '1,1,1,0,0,0', '0', '0,0,0', '0,0,0', '1,0,220-440', '7,4,1-2', '8,2,1-1');
INSERT INTO Level VALUES (8, 302, 0, '洛阳大火', 1, '第8关', '210,403,304,302,303,0', '8,8,8,8,8,0', '1,1,1,1,1,0', '0', '0,0,0', '0,0,0', '1,0,300-500', '7,5,1-2', '6,4,1-1');
INSERT INTO Level VALUES (9, 402, 0, '长安之变', 0, '第9关', '401,304,402,204,0,0', '9,9,9,9,0,0', '2,2,2,2,0,0', '0', '0,0,0', '0,0,0', '1,0,250-500', '7,6,1-2', '0');
INSERT INTO Level VALUES (10, 401, 1, '诛杀董卓', 1, '第10关', '403,401,210,402,303,302', '10,10,10,10,10,10', '2,2,2,2,2,2', '1000,1000,500,500-2000,2000,500,500-0,0,0,0-0,0,0,0-0,0,0,0-0,0,0,0', '1,0,0', '5,0,0', '2,0,30-50', '7,5,1-3', '7,23,1-1');

-- 主线地图：关卡 ID，三个星级宝箱的奖励（类型,ID,数量，多个用 - 隔开）
CREATE TABLE MapScene (
  "ID" INTEGER,
  "isNight" INTEGER,
  "Name" TEXT,
  "Level" TEXT,
  "BoxReward1" TEXT,
  "BoxReward2" TEXT,
  "BoxReward3" TEXT
);
INSERT INTO MapScene VALUES (1, 0, '黄巾之乱', '1,2,3,4,5', '1,0,500-2,0,20', '1,0,1000-7,3,2', '2,0,50-8,5,1');
INSERT INTO MapScene VALUES (2, 1, '讨伐董卓', '6,7,8,9,10', '1,0,800-2,0,30', '1,0,1500-7,5,2', '2,0,80-8,6,1');

-- 每日副本关卡：HardLevel 1简单 2普通 3困难；格式同 Level（没有 Addition）
CREATE TABLE DailyLevel (
  "ID" INTEGER,
  "bestHero" INTEGER,
  "Note" TEXT,
  "Name" TEXT,
  "HardLevel" INTEGER,
  "HeroID" TEXT,
  "HeroLV" TEXT,
  "HeroStar" TEXT,
  "SpecialStep" TEXT,
  "SpecialLV" TEXT,
  "Reward1" TEXT,
  "Reward2" TEXT,
  "Reward3" TEXT
);
INSERT INTO DailyLevel VALUES (1001, 210, '银两 简单', '银两 简单', 1, '210,403,0,0,0,0', '5,5,0,0,0,0', '0,0,0,0,0,0', '0,0,0', '0,0,0', '1,0,300-500', '0', '0');
INSERT INTO DailyLevel VALUES (1002, 304, '银两 普通', '银两 普通', 2, '210,403,304,0,0,0', '15,15,15,0,0,0', '0,0,0,0,0,0', '0,0,0', '0,0,0', '1,0,600-900', '0', '0');
INSERT INTO DailyLevel VALUES (1003, 401, '银两 困难', '银两 困难', 3, '210,403,304,401,0,0', '25,25,25,25,0,0', '0,0,0,0,0,0', '0,0,0', '0,0,0', '1,0,1000-1500', '2,0,10-20', '0');
INSERT INTO DailyLevel VALUES (1004, 204, '材料 简单', '材料 简单', 1, '204,403,0,0,0,0', '5,5,0,0,0,0', '0,0,0,0,0,0', '0,0,0', '0,0,0', '7,1,1-2', '7,2,1-2', '0');
INSERT INTO DailyLevel VALUES (1005, 302, '材料 普通', '材料 普通', 2, '204,403,302,0,0,0', '15,15,15,0,0,0', '0,0,0,0,0,0', '0,0,0', '0,0,0', '7,3,1-2', '7,4,1-2', '0');
INSERT INTO DailyLevel VALUES (1006, 209, '材料 困难', '材料 困难', 3, '204,403,302,209,0,0', '25,25,25,25,0,0', '0,0,0,0,0,0', '0,0,0', '0,0,0', '7,5,1-2', '7,6,1-2', '8,9,1-1');

-- 每日副本：体力消耗、三个难度的关卡
CREATE TABLE DailyMap (
  "ID" INTEGER,
  "Name" TEXT,
  "Note" TEXT,
  "UsePower" INTEGER,
  "Level" TEXT
);
INSERT INTO DailyMap VALUES (1001, '银两副本', '获得大量铜钱', 10, '1001,1002,1003');
INSERT INTO DailyMap VALUES (1002, '材料副本', '获得装备材料', 10, '1004,1005,1006');

-- 段位商店：Quality 为 0 时按 ItemID 给具体物品，否则随机一个这个品质的；Price 为单价；PriceType 1铜钱 2元宝
CREATE TABLE RankShopItem (
  "ID" INTEGER,
  "RewardType" INTEGER,
  "Quality" INTEGER,
  "ItemID" INTEGER,
  "Price" REAL,
  "Count" TEXT,
  "PriceType" INTEGER
);
INSERT INTO RankShopItem VALUES (1, 5, 4, 0, 10, '5,10', 2);
INSERT INTO RankShopItem VALUES (2, 7, 0, 3, 100, '1,2', 1);
INSERT INTO RankShopItem VALUES (3, 6, 3, 0, 50, '5,10', 1);
INSERT INTO RankShopItem VALUES (4, 8, 0, 1, 20, '1', 2);

-- 神秘商店：ItemID 为 0 时随机一个这个品质的物品
CREATE TABLE MysteryItem (
  "ID" INTEGER,
  "RewardType" INTEGER,
  "Quality" INTEGER,
  "ItemID" INTEGER,
  "Price" REAL,
  "Count" TEXT
);
INSERT INTO MysteryItem VALUES (1, 7, 0, 5, 200, '1,2');
INSERT INTO MysteryItem VALUES (2, 8, 0, 9, 50, '1');
INSERT INTO MysteryItem VALUES (3, 5, 5, 0, 30, '5');
INSERT INTO MysteryItem VALUES (4, 6, 4, 0, 20, '5,10');

-- AI 阵容：竞技场（CountryLv 0）和国战城池（CountryLv 为城池等级）
CREATE TABLE AI (
  "ID" INTEGER,
  "Name" TEXT,
  "Rank" INTEGER,
  "Team" TEXT,
  "Lv" TEXT,
  "Star" TEXT,
  "Addition" TEXT,
  "SpecialStep" TEXT,
  "SpecialLV" TEXT,
  "CountryLv" INTEGER
);
INSERT INTO AI VALUES (1, '黄巾余党', 1, '403,304,210,204,0,0', '5,5,5,5,0,0', '0,0,0,0,0,0', '0,0,0,0-0,0,0,0-0,0,0,0-0,0,0,0-0,0,0,0-0,0,0,0', '0,0,0', '0,0,0', 0);
INSERT INTO AI VALUES (2, '西凉铁骑', 2, '401,403,210,402,204,0', '10,10,10,10,10,0', '1,1,1,1,1,0', '500,500,0,0-500,500,0,0-500,500,0,0-500,500,0,0-500,500,0,0-500,500,0,0', '1,0,0', '5,0,0', 0);
INSERT INTO AI VALUES (3, '江东水军', 3, '301,304,303,302,204,210', '15,15,15,15,15,15', '2,2,2,2,2,2', '1000,1000,500,500-1000,1000,500,500-1000,1000,500,500-1000,1000,500,500-1000,1000,500,500-1000,1000,500,500', '2,0,0', '15,0,0', 0);
INSERT INTO AI VALUES (4, '洛阳守军', 1, '403,210,204,0,0,0', '5,5,5,0,0,0', '0,0,0,0,0,0', '0,0,0,0-0,0,0,0-0,0,0,0-0,0,0,0-0,0,0,0-0,0,0,0', '0,0,0', '0,0,0', 1);
INSERT INTO AI VALUES (5, '许昌守军', 2, '102,103,107,105,0,0', '10,10,10,10,0,0', '1,1,1,1,0,0', '500,500,0,0-500,500,0,0-500,500,0,0-500,500,0,0-500,500,0,0-500,500,0,0', '1,0,0', '5,0,0', 2);
INSERT INTO AI VALUES (6, '建业守军', 3, '301,304,303,302,204,0', '15,15,15,15,15,0', '2,2,2,2,2,0', '1000,1000,500,500-1000,1000,500,500-1000,1000,500,500-1000,1000,500,500-1000,1000,500,500-1000,1000,500,500', '2,0,0', '15,0,0', 3);

-- 竞技场段位：商店折扣（百分比），奖励 类型,ID,数量，0 为没有
CREATE TABLE Rank (
  "ID" INTEGER,
  "Name" TEXT,
  "Discount" INTEGER,
  "Icon" TEXT,
  "Reward1" TEXT,
  "Reward2" TEXT,
  "Reward3" TEXT
);
INSERT INTO Rank VALUES (1, '青铜', 100, 'rank01', '2,0,50', '1,0,1000', '0');
INSERT INTO Rank VALUES (2, '白银', 95, 'rank02', '2,0,100', '1,0,2000', '8,1,1');
INSERT INTO Rank VALUES (3, '黄金', 90, 'rank03', '2,0,150', '1,0,3000', '8,2,1');
INSERT INTO Rank VALUES (4, '王者', 80, 'rank04', '2,0,200', '1,0,5000', '8,3,1');

-- 国战宝箱：每行三个宝箱，奖励 类型,ID,数量 用 - 隔开
CREATE TABLE CountryBoxReward (
  "ID" INTEGER,
  "Reward1" TEXT,
  "Reward2" TEXT,
  "Reward3" TEXT
);
INSERT INTO CountryBoxReward VALUES (1, '1,0,500-2,0,10', '1,0,1000-7,3,1', '2,0,30-8,4,1');
INSERT INTO CountryBoxReward VALUES (2, '1,0,800-2,0,20', '1,0,1500-7,5,1', '2,0,50-8,5,1');

-- 国家等级：升级经验、铜钱和能量的容量与速度、图标、城池奖励（类型,ID,数量，0 为没有）
CREATE TABLE CountryMine (
  "ID" INTEGER,
  "UpExp" INTEGER,
  "CoinMaxMemory" INTEGER,
  "CoinSpeed" INTEGER,
  "PowerMaxMemory" INTEGER,
  "PowerSpeed" INTEGER,
  "CoinIcon" TEXT,
  "PowerIcon" TEXT,
  "CountryIcon" INTEGER,
  "CountryFightIcon" INTEGER,
  "Reward1" TEXT,
  "Reward2" TEXT,
  "Reward3" TEXT,
  "Reward4" TEXT
);
INSERT INTO CountryMine VALUES (1, 100, 1000, 10, 100, 1, 'mine_coin01', 'mine_power01', 1, 1, '1,0,300', '3,0,10', '0', '0');
INSERT INTO CountryMine VALUES (2, 300, 2000, 20, 200, 2, 'mine_coin02', 'mine_power02', 2, 2, '1,0,600', '3,0,20', '7,3,1', '0');
INSERT INTO CountryMine VALUES (3, 600, 4000, 40, 400, 4, 'mine_coin03', 'mine_power03', 3, 3, '1,0,1000', '3,0,30', '7,5,1', '2,0,20');

-- 国家任务：难度 1-3；耗时（分钟）；武将条件 阵营（0 不限）、人数、性别（0 不限）、品质（0 不限）、兵种（0 不限）；奖励 类型,ID,数量
CREATE TABLE CountryMission (
  "ID" INTEGER,
  "Name" TEXT,
  "Difficulty" INTEGER,
  "NeedTime" INTEGER,
  "RewardExp" INTEGER,
  "FailExp" INTEGER,
  "FightPower" INTEGER,
  "Win" TEXT,
  "Lose" TEXT,
  "HeroCamp" INTEGER,
  "HeroCount" INTEGER,
  "Des" TEXT,
  "HeroGender" INTEGER,
  "HeroQuality" INTEGER,
  "HeroSoldierType" INTEGER,
  "Reward1" TEXT,
  "Reward2" TEXT,
  "Reward3" TEXT,
  "Reward4" TEXT
);
INSERT INTO CountryMission VALUES (1, '巡视边境', 1, 30, 20, 5, 3000, '边境安定', '无功而返', 0, 2, '派遣武将巡视边境', 0, 0, 0, '1,0,500', '0', '0', '0');
INSERT INTO CountryMission VALUES (2, '护送粮草', 1, 45, 25, 5, 3500, '粮草送达', '粮草被劫', 1, 2, '派遣魏国武将护送粮草', 0, 0, 0, '1,0,600', '7,1,1', '0', '0');
INSERT INTO CountryMission VALUES (3, '剿灭山贼', 2, 60, 40, 10, 6000, '山贼溃散', '山贼逃窜', 0, 3, '派遣弓兵武将剿灭山贼', 0, 0, 4, '1,0,1000', '7,3,1', '0', '0');
INSERT INTO CountryMission VALUES (4, '出使他国', 2, 90, 45, 10, 6500, '结盟成功', '出使失败', 0, 2, '派遣女性武将出使', 2, 0, 0, '2,0,20', '7,4,1', '0', '0');
INSERT INTO CountryMission VALUES (5, '攻打城池', 3, 120, 80, 20, 10000, '城池攻陷', '攻城失败', 2, 3, '派遣紫色蜀国武将攻城', 0, 4, 0, '2,0,50', '8,5,1', '7,5,1', '0');
INSERT INTO CountryMission VALUES (6, '讨伐叛军', 3, 150, 90, 20, 12000, '叛军平定', '讨伐失败', 0, 4, '派遣骑兵武将讨伐叛军', 1, 0, 3, '2,0,60', '8,2,1', '7,6,1', '1,0,2000');

-- 翻牌抽奖：Lv 为竞技场段位，同段位的奖励一起洗进牌里；奖励 类型,ID,数量，0 为没有
CREATE TABLE LuckDraw (
  "ID" INTEGER,
  "Lv" INTEGER,
  "reward1" TEXT,
  "reward2" TEXT,
  "reward3" TEXT
);
INSERT INTO LuckDraw VALUES (1, 1, '1,0,500', '2,0,10', '7,1,2');
INSERT INTO LuckDraw VALUES (2, 1, '8,1,1', '7,3,1', '0');
INSERT INTO LuckDraw VALUES (3, 2, '1,0,1000', '2,0,20', '7,3,2');
INSERT INTO LuckDraw VALUES (4, 2, '8,2,1', '7,5,1', '0');
INSERT INTO LuckDraw VALUES (5, 3, '1,0,1500', '2,0,30', '7,5,2');
INSERT INTO LuckDraw VALUES (6, 3, '8,3,1', '5,202,5', '0');
INSERT INTO LuckDraw VALUES (7, 4, '1,0,2000', '2,0,50', '7,7,2');
INSERT INTO LuckDraw VALUES (8, 4, '8,6,1', '5,209,5', '0');

-- 每日任务：TaskType 1竞技场挑战 2竞技场胜利 3国战胜利 4日常副本某难度通关（Condition 为难度）
CREATE TABLE DailyTasks (
  "ID" INTEGER,
  "TaskType" INTEGER,
  "Condition" INTEGER,
  "Active" INTEGER,
  "Lv" INTEGER,
  "Name" TEXT,
  "Note" TEXT,
  "Reward1" TEXT
);
INSERT INTO DailyTasks VALUES (1, 1, 3, 10, 1, '竞技切磋', '挑战竞技场 3 次', '1,0,500');
INSERT INTO DailyTasks VALUES (2, 2, 1, 10, 1, '竞技胜利', '竞技场胜利 1 次', '2,0,10');
INSERT INTO DailyTasks VALUES (3, 3, 1, 20, 1, '国战胜利', '国战胜利 1 次', '1,0,1000');
INSERT INTO DailyTasks VALUES (4, 4, 1, 20, 1, '日常副本', '通关一次简单日常副本', '7,1,2');
INSERT INTO DailyTasks VALUES (5, 1, 5, 10, 2, '竞技切磋', '挑战竞技场 5 次', '1,0,800');
INSERT INTO DailyTasks VALUES (6, 4, 3, 30, 2, '日常副本', '通关一次困难日常副本', '2,0,20');

-- 国战特殊战斗：Type 1、2 各有对话（DialogSpecial 的 SpecialID）；阵容格式同 AI；奖励 类型,ID,数量，0 为没有
CREATE TABLE CountrySpecialFight (
  "ID" INTEGER,
  "Type" INTEGER,
  "Diff" INTEGER,
  "Name" TEXT,
  "Name2" TEXT,
  "Des" TEXT,
  "Win" TEXT,
  "Team" TEXT,
  "Lv" TEXT,
  "Star" TEXT,
  "Addition" TEXT,
  "SpecialStep" TEXT,
  "SpecialLV" TEXT,
  "Reward1" TEXT,
  "Reward2" TEXT,
  "Reward3" TEXT
);
INSERT INTO CountrySpecialFight VALUES (1, 1, 1, '黄巾残部', '张角', '黄巾残部的特殊战斗', '黄巾残部已被击败', '403,210,601,0,0,0', '8,8,8,0,0,0', '0,0,0,0,0,0', '0,0,0,0-0,0,0,0-0,0,0,0-0,0,0,0-0,0,0,0-0,0,0,0', '0,0,0', '0,0,0', '1,0,1000', '8,4,1', '0');
INSERT INTO CountrySpecialFight VALUES (2, 1, 2, '黄巾主力', '张角', '黄巾主力的特殊战斗', '黄巾主力已被击败', '403,210,304,601,204,0', '15,15,15,15,15,0', '1,1,1,1,1,0', '500,500,0,0-500,500,0,0-500,500,0,0-500,500,0,0-500,500,0,0-500,500,0,0', '1,0,0', '10,0,0', '2,0,30', '8,5,1', '0');
INSERT INTO CountrySpecialFight VALUES (3, 2, 1, '董卓亲卫', '吕布', '董卓亲卫的特殊战斗', '董卓亲卫已被击败', '401,403,402,0,0,0', '10,10,10,0,0,0', '1,1,1,0,0,0', '0,0,0,0-0,0,0,0-0,0,0,0-0,0,0,0-0,0,0,0-0,0,0,0', '0,0,0', '0,0,0', '1,0,1500', '8,5,1', '0');
INSERT INTO CountrySpecialFight VALUES (4, 2, 2, '飞将吕布', '吕布', '飞将吕布的特殊战斗', '飞将吕布已被击败', '401,403,210,402,302,303', '20,20,20,20,20,20', '2,2,2,2,2,2', '1000,1000,500,500-1000,1000,500,500-1000,1000,500,500-1000,1000,500,500-1000,1000,500,500-1000,1000,500,500', '2,0,0', '20,0,0', '2,0,50', '8,6,1', '7,7,1');

-- 关卡对话：LevelID 0 为新手战斗
CREATE TABLE Dialog (
  "ID" INTEGER,
  "LevelID" INTEGER,
  "TeamType" INTEGER,
  "RoleID" INTEGER,
  "Dialog" TEXT,
  "Step" INTEGER
);
INSERT INTO Dialog VALUES (1, 0, 1, 201, '曹贼，今日便是你的死期！', 3);
INSERT INTO Dialog VALUES (2, 0, 0, 102, '主公莫慌，末将来也！', 3);
INSERT INTO Dialog VALUES (3, 0, 1, 202, '援军已到，随我冲杀！', 4);
INSERT INTO Dialog VALUES (4, 1, 1, 403, '苍天已死，黄天当立！', 1);
INSERT INTO Dialog VALUES (5, 1, 0, 101, '区区黄巾，何足挂齿。', 1);
INSERT INTO Dialog VALUES (6, 1, 0, 101, '贼寇已平，继续前进！', 2);
INSERT INTO Dialog VALUES (7, 5, 1, 601, '黄天之下，尽是我兵！', 1);
INSERT INTO Dialog VALUES (8, 5, 0, 101, '张角已败，天下可定。', 2);

-- 国战特殊战斗对话：SpecialID 为特殊战斗的 Type，同一 SpecialID 下 RandomIndex 从 1 连续编号，随机选一组
CREATE TABLE DialogSpecial (
  "ID" INTEGER,
  "SpecialID" INTEGER,
  "RandomIndex" INTEGER,
  "TeamType" INTEGER,
  "RoleID" INTEGER,
  "Dialog" TEXT,
  "Step" INTEGER
);
INSERT INTO DialogSpecial VALUES (1, 1, 1, 1, 601, '黄巾余部，誓死不降！', 1);
INSERT INTO DialogSpecial VALUES (2, 1, 1, 0, 0, '冥顽不灵，全军出击！', 1);
INSERT INTO DialogSpecial VALUES (3, 1, 2, 1, 403, '来者何人，报上名来！', 1);
INSERT INTO DialogSpecial VALUES (4, 1, 2, 0, 0, '黄巾余孽已除。', 2);
INSERT INTO DialogSpecial VALUES (5, 2, 1, 1, 401, '人中吕布，马中赤兔！', 1);
INSERT INTO DialogSpecial VALUES (6, 2, 1, 0, 0, '休得猖狂！', 1);
INSERT INTO DialogSpecial VALUES (7, 2, 2, 1, 401, '谁敢与我一战？', 1);
INSERT INTO DialogSpecial VALUES (8, 2, 2, 0, 0, '飞将已败。', 2);

-- 图鉴：ID 为武将 ID
CREATE TABLE Dictionary (
  "ID" INTEGER,
  "AttackType" TEXT,
  "HeroDes" TEXT,
  "HeroType" TEXT,
  "HeroTitle" TEXT
);
INSERT INTO Dictionary VALUES (101, '近战', '曹操，三国时期的著名人物。', '猛将', '曹操');
INSERT INTO Dictionary VALUES (102, '近战', '夏侯惇，三国时期的著名人物。', '猛将', '夏侯惇');
INSERT INTO Dictionary VALUES (103, '近战', '典韦，三国时期的著名人物。', '猛将', '典韦');
INSERT INTO Dictionary VALUES (105, '远程', '郭嘉，三国时期的著名人物。', '谋士', '郭嘉');
INSERT INTO Dictionary VALUES (107, '远程', '张辽，三国时期的著名人物。', '射手', '张辽');
INSERT INTO Dictionary VALUES (109, '远程', '甄姬，三国时期的著名人物。', '谋士', '甄姬');
INSERT INTO Dictionary VALUES (201, '近战', '刘备，三国时期的著名人物。', '猛将', '刘备');
INSERT INTO Dictionary VALUES (202, '远程', '黄忠，三国时期的著名人物。', '射手', '黄忠');
INSERT INTO Dictionary VALUES (203, '近战', '张飞，三国时期的著名人物。', '猛将', '张飞');
INSERT INTO Dictionary VALUES (204, '远程', '黄月英，三国时期的著名人物。', '谋士', '黄月英');
INSERT INTO Dictionary VALUES (209, '远程', '诸葛亮，三国时期的著名人物。', '谋士', '诸葛亮');
INSERT INTO Dictionary VALUES (210, '近战', '魏延，三国时期的著名人物。', '猛将', '魏延');
INSERT INTO Dictionary VALUES (301, '近战', '孙权，三国时期的著名人物。', '猛将', '孙权');
INSERT INTO Dictionary VALUES (302, '远程', '周瑜，三国时期的著名人物。', '谋士', '周瑜');
INSERT INTO Dictionary VALUES (303, '远程', '孙尚香，三国时期的著名人物。', '射手', '孙尚香');
INSERT INTO Dictionary VALUES (304, '近战', '甘宁，三国时期的著名人物。', '猛将', '甘宁');
INSERT INTO Dictionary VALUES (401, '近战', '吕布，三国时期的著名人物。', '猛将', '吕布');
INSERT INTO Dictionary VALUES (402, '远程', '貂蝉，三国时期的著名人物。', '谋士', '貂蝉');
INSERT INTO Dictionary VALUES (403, '近战', '华雄，三国时期的著名人物。', '猛将', '华雄');
INSERT INTO Dictionary VALUES (601, '远程', '张角，三国时期的著名人物。', '谋士', '张角');

-- 加载提示：ID < 100 一直可选；其余第 (ID-100)/100 组在对应引导完成后才出现
CREATE TABLE Tips (
  "ID" INTEGER,
  "tip" TEXT
);
INSERT INTO Tips VALUES (1, '战斗中怒气满了可以释放大招。');
INSERT INTO Tips VALUES (2, '把远程武将放在后排可以减少伤亡。');
INSERT INTO Tips VALUES (3, '同阵营的武将一起上阵会有加成。');
INSERT INTO Tips VALUES (101, '开启加速可以更快地完成战斗。');
INSERT INTO Tips VALUES (102, '自动施法会在怒气满时自动放大招。');
INSERT INTO Tips VALUES (201, '派遣武将完成国家任务可以提升国家等级。');

-- 引导文字：ID/100 为引导编号（0 新手战斗，2 国家）；LeftRight 0 左 1 右；HeroID 为说话的武将
CREATE TABLE Guide (
  "ID" INTEGER,
  "Dialog" TEXT,
  "LeftRight" INTEGER,
  "HeroID" INTEGER
);
INSERT INTO Guide VALUES (1, '主公，黄巾贼来袭！我军已列好阵势，按确定键开战！', 1, 402);
INSERT INTO Guide VALUES (2, '怒气已满！按确定键释放武将的大招！', 0, 101);
INSERT INTO Guide VALUES (201, '这里是国家界面，可以派遣武将执行国家任务。', 1, 402);
INSERT INTO Guide VALUES (202, '选择一个任务，派遣符合条件的武将前往。', 1, 402);
INSERT INTO Guide VALUES (203, '任务完成后可以领取奖励，提升国家等级。', 0, 101);
