// 游戏服务器的替身(stand-in for the game's servers): 副本表 src/Res/Config/FuBen.xml (一行一个副本: ID 副本ID,
// MapCode 副本的地图, MinLevel 最低等级, EnterNumber 每天可进的次数(负数不限), TimesID 共用次数的编号, MaxTime 限时秒数,
// RewardGoods 通关奖励的物品ID, 以'|'分开).
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace GameServer
{
    public class FuBenInfo
    {
        public int ID;
        public int MapCode;
        public int MinLevel;
        public int EnterNumber;
        public int TimesID;
        public int MaxTime;
        public string RewardGoods;
    }

    public partial class Tables
    {
        public Dictionary<int, FuBenInfo> FuBens = new Dictionary<int, FuBenInfo>();

        public void LoadFuBen()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "FuBen.xml")))
            {
                FuBenInfo fb = new FuBenInfo();
                fb.ID = Int(x, "ID");
                fb.MapCode = Int(x, "MapCode");
                fb.MinLevel = Int(x, "MinLevel");
                fb.EnterNumber = Int(x, "EnterNumber", -1);
                fb.TimesID = Int(x, "TimesID");
                fb.MaxTime = Int(x, "MaxTime");
                fb.RewardGoods = Str(x, "RewardGoods");
                FuBens[fb.ID] = fb;
            }
        }
    }
}
