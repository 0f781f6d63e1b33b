using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 物品表的 Categoriy 列 (与 ItemCategories 同一套数值)
    /// </summary>
    public enum ItemCategory
    {
        // 防具 0..6，戒指为 6 (见 ItemCategories)
        TOUKUI = 0,
        KAIJIA = 1,
        HUSHOU = 2,
        HUTUI = 3,
        XUEZI = 4,
        XIANGLIAN = 5,
        JIEZHI = 6,
        // GEquipTips.Attributes 的 "!= PET && != MOUNT" 与 GEquipTips.Menus 的 "!= 9 && != 10" 是同一个按钮
        PET = 9,
        MOUNT = 10,
        Mount = 10,
        // 武器 11..24，按声明顺序
        JIAN = 11,
        FU,
        CHUI,
        GONG,
        NU,
        MAO,
        ZANG,
        DUN,
        DAO,
        GUN,
        SHAN,
        // 精灵 (GameStoreBaseUILogic 与 KuaFuStoreUILogic 的同一段: Categoriy == 33)
        Pet = 33,
        // 时装衣服 272..274 (见 ItemCategories.Fashion_Head)
        Fashion_Head = 272,
        Fashion_Clothes = 273,
        Fashion_BodyDress = 274,
        // 魂器、时装翅膀、时装坐骑 (ItemCategories.Fashion_HunQi / Fashion_Wing / Fashion_ZuoQi)
        Fashion_Soul = 281,
        Fashion_Wing = 282,
        Fashion_Mount = 283,
        // 以下没有行给出数值，接在行里用到的类型之后 (GoodsManager.GetGoodsNameByCategory 直接比 251..253)
        Wing = 601,
        SHOUHUCHONGWU,
        GENSUICHONGWU,
        RENWUDAOJU,
        QICHONGDAOJU,
        SHUJI,
        ZAWU,
        BAOSHI,
        JUANZHOU,
        CAILIAO,
        HAOCAI,
        YAOPING,
        GUOSHI,
        ZENGYILEI,
        BAOGUO,
        TICHENGBAOGUO,
        JINBIBAO,
        BAOXIANGBAO,
        ZHAOCAIFU,
        RONGYAOHUTI,
        ZHANHUNHUTI,
        ZHANQIHUTI,
        SHENGWUSUIPIAN
    }
}
