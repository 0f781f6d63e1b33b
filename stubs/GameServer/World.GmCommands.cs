// 游戏服务器的替身(stand-in for the game's servers): 游戏管理员(GM)命令. 客户端的测试面板(F1, TestCodeUILogic)把命令
// 当作聊天(158)的内容发来: 以'-'开头, 空格分开, 角色名带区号("1区·名字", Global.FormatZoneRoleName). 这样的聊天不转给
// 任何人. 替身执行的命令和发回的变化:
//   -setlev 名字 转生次数 等级       等级(经验清零)和转生次数: 141 "RoleID:等级:经验", 转生次数变了时 510 "1:RoleID:转生次数";
//                                    等级变了时同地图的人收到新的等级(114)
//   -addexp 名字 经验                加经验, 按 Experience.xml 升级(同交任务, 141 和 114)
//   -addmoney 名字 数                金币 Money1 (138)
//   -addyl 名字 数                   绑定金币 YinLiang (170)
//   -adddj 名字 数                   钻石 UserMoney (169)
//   -addgold 名字 数                 绑定钻石 Gold (398)
//   -addid 名字 物品ID 个数 绑定 强化等级 追加等级 幸运 卓越
//                                    放进背包(236 整个背包); 卓越是装备掉落表的行, 装备带上它的孔(World.BaoShi.cs);
//                                    没有这个物品或放不下时提示
//   -setviplev 名字 等级             VIP等级 (596 "RoleID:等级")
//   -modifyparams 名字 序号 数       角色的通用参数(成就, 魔晶, 军功, 声望 …)加上这个数 (428 "RoleID:序号:值")
//   -zjd 数                          发命令的人的祈福积分(魔魂觉醒的寻宝积分)加上这个数 (测试面板的"祈福积分"行)
//   -addyuansufenmo 数               发命令的人的元素粉末 ElementPowderMoney (2015 "RoleID:粉末")
// 其他命令(刷怪, 跟随, 耐久, 活动和副本次数 …)替身不做, 在控制台上打印一行.
using System;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        /// <summary>
        /// 执行聊天里的GM命令(以'-'开头的内容); 不是GM命令时返回false
        /// </summary>
        private bool GmCommand(RoleState self, string text)
        {
            if (!text.StartsWith("-"))
            {
                return false;
            }
            string[] args = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // 不带角色名的命令: 给发命令的人
            switch (args[0])
            {
                case "-zjd":
                    self.XunBaoJiFen += (int)Arg(args, 1);
                    return true;
                case "-addyuansufenmo":
                    self.Data.ElementPowderMoney += Arg(args, 1);
                    if (self.Online)
                    {
                        self.Conn.SendFields(2015, self.RoleID, self.Data.ElementPowderMoney);
                    }
                    return true;
            }
            RoleState role = args.Length > 1 ? FindRoleByChatName(args[1]) : null;
            if (null == role)
            {
                Console.WriteLine("GameServer: GM command of {0} for no role: {1}", self.Data.RoleName, text);
                return true;
            }
            switch (args[0])
            {
                case "-setlev":
                    {
                        int changeLife = (int)Arg(args, 2);
                        int level = role.Data.Level;
                        role.Data.Level = Math.Max(1, (int)Arg(args, 3));
                        role.Data.Experience = 0;
                        SendLevel(role, level != role.Data.Level);
                        if (changeLife != role.Data.ChangeLifeCount)
                        {
                            role.Data.ChangeLifeCount = changeLife;
                            if (role.Online)
                            {
                                role.Conn.SendFields(510, 1, role.RoleID, role.Data.ChangeLifeCount);
                            }
                        }
                    }
                    break;
                case "-addexp":
                    AddExperience(role, Arg(args, 2));
                    break;
                case "-addmoney":
                    role.Data.Money1 += Arg(args, 2);
                    SendMoney(role);
                    break;
                case "-addyl":
                    role.Data.YinLiang += Arg(args, 2);
                    SendYinLiang(role);
                    break;
                case "-adddj":
                    role.Data.UserMoney += (int)Arg(args, 2);
                    SendUserMoney(role);
                    break;
                case "-addgold":
                    role.Data.Gold += (int)Arg(args, 2);
                    SendGold(role);
                    break;
                case "-addid":
                    GmAddGoods(role, (int)Arg(args, 2), Math.Max(1, (int)Arg(args, 3)), (int)Arg(args, 4), (int)Arg(args, 5), (int)Arg(args, 6), (int)Arg(args, 7), (int)Arg(args, 8));
                    break;
                case "-setviplev":
                    role.Data.VIPLevel = (int)Arg(args, 2);
                    if (role.Online)
                    {
                        role.Conn.SendFields(596, role.RoleID, role.Data.VIPLevel);
                    }
                    break;
                case "-modifyparams":
                    {
                        int index = (int)Arg(args, 2);
                        SetRoleParam(role, index, RoleParam(role, index) + (int)Arg(args, 3));
                    }
                    break;
                default:
                    Console.WriteLine("GameServer: GM command not carried out by the stand-in: {0}", text);
                    break;
            }
            return true;
        }

        /// <summary>
        /// 第index个参数的数, 没有或不是数时为0
        /// </summary>
        private static long Arg(string[] args, int index)
        {
            long value;
            return index < args.Length && long.TryParse(args[index], out value) ? value : 0;
        }

        /// <summary>
        /// 给物品: 装备之类不叠放的每件带上绑定, 强化等级, 追加等级, 幸运和卓越(掉落表的行)给的孔; 叠放的按个数叠上
        /// </summary>
        private void GmAddGoods(RoleState role, int goodsID, int count, int binding, int forgeLevel, int appendLevel, int lucky, int excellence)
        {
            GoodsInfo info = Tables.GetGoods(goodsID);
            if (null == info || !CanAddGoods(role, goodsID, count))
            {
                SendHint(role, null == info ? string.Format("没有物品 {0}", goodsID) : "背包已满");
                return;
            }
            if (info.GridNum > 1)
            {
                AddGoods(role, goodsID, count, false);
            }
            for (int i = 0; info.GridNum <= 1 && i < count; i++)
            {
                GoodsData g = AddGoods(role, goodsID, 1, false);
                g.Binding = binding;
                g.Forge_level = forgeLevel;
                g.AppendPropLev = appendLevel;
                g.Lucky = lucky;
                string holes;
                if (Tables.TrenchLists.TryGetValue(excellence, out holes))
                {
                    g.Jewellist = holes;
                }
            }
            if (role.Online)
            {
                SendBag(role);
            }
        }
    }
}
