// 游戏服务器的替身(stand-in for the game's servers): 精灵. 精灵是物品(Good.xml 类别9): 背包里的精灵"装备"后进精灵背包(Site 4000,
// RoleState.PetGoods), 出战(上阵)的在 Site 5000 (RoleState.EquipPets, BagIndex 为位置: 0 出战位, 其余辅助位, 共 PetSlots 个).
// 上阵的精灵(740 GETDAMONGOODSLIST) "RoleID" -> List<GoodsData>; 精灵背包(750 GET_PET_LIST) "RoleID" -> List<GoodsData>.
// 精灵换位置走 MOD_GOODS(126, 见 World.Goods.cs) "RoleID:ModType:DbID:GoodsID:IsUsing:Site:GCount:BagIndex:Extra", 回复SCModGoods:
//   背包 -> 4000 (只收精灵, 收入图鉴 RoleData.FairyQualityTuJian 并发 1830); 4000 -> 5000 (BagIndex 为位置, 位置上原来的精灵回精灵背包; 同一种精灵不能同时上阵: 1831 "9",
//   位置超出: 1831 "7"); 5000 -> 4000 (卸下); 4000/5000 -> 背包 (背包满: 1831 "12"). 精灵组合(PetGroupProperty.xml)由客户端按
// 上阵精灵判断是否激活. 回收(1954 RECOVER_SPRITE_FRAGEMENT) "RoleID:DbID": 背包里或精灵背包里(没有出战)的精灵换成灵晶(每只
// PetRecycleLingJing, RoleData.FairyLingJingMoney, 发 2008 "RoleID:灵晶"), 先发背包(236)或精灵背包(750), 回复
// FairyRecycleReturnGoods(ErrCode 0, totalReturnLingJing); 没有这只精灵(或已出战)时 ErrCode 3.
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>
        /// 上阵(备战)的精灵
        /// </summary>
        public List<GoodsData> EquipPets = new List<GoodsData>();
        /// <summary>
        /// 精灵背包里的精灵
        /// </summary>
        public List<GoodsData> PetGoods = new List<GoodsData>();
    }

    public partial class World
    {
        public const int SitePetBag = 4000;
        public const int SiteEquipPet = 5000;
        /// <summary>
        /// 上阵的位置数
        /// </summary>
        public const int PetSlots = 3;

        private void RegisterPets()
        {
            On(740, EquipPetList);
            On(1954, RecoverPet);
            On(750, (conn, req) =>
            {
                RoleState role = Self(conn, req);
                if (null != role)
                {
                    conn.SendProto(750, role.PetGoods);
                }
            });
        }

        /// <summary>
        /// 回收一只精灵得到的灵晶
        /// </summary>
        public const int PetRecycleLingJing = 10;

        private void RecoverPet(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            FairyRecycleReturnGoods ret = new FairyRecycleReturnGoods();
            GoodsData pet = FindGoods(role.PetGoods, req.Long(1));
            bool fromBag = null == pet;
            if (fromBag)
            {
                pet = FindGoods(role.Data.GoodsDataList, req.Long(1));
                GoodsInfo info = null != pet ? Tables.GetGoods(pet.GoodsID) : null;
                if (null == info || info.Categoriy != (int)ItemCategory.PET || pet.Using > 0)
                {
                    ret.ErrCode = (int)FairyErrorCode.NoHaveFairy;
                    conn.SendProto(1954, ret);
                    return;
                }
                role.Data.GoodsDataList.Remove(pet);
                SendBag(role);
            }
            else
            {
                role.PetGoods.Remove(pet);
                conn.SendProto(750, role.PetGoods);
            }
            role.Data.FairyLingJingMoney += PetRecycleLingJing;
            conn.SendFields(2008, role.RoleID, role.Data.FairyLingJingMoney);
            ret.ErrCode = 0;
            ret.totalReturnLingJing = PetRecycleLingJing;
            conn.SendProto(1954, ret);
        }

        private void EquipPetList(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            conn.SendProto(740, role.EquipPets);
        }

        /// <summary>
        /// 精灵操作的错误(1831 FAIRY_OPERATOR_ERROR_CODE)
        /// </summary>
        private static void SendFairyError(ClientConnection conn, FairyErrorCode code)
        {
            conn.SendFields(1831, (int)code);
        }

        /// <summary>
        /// MOD_GOODS 里精灵的换位置; 不是精灵的时候false(由背包和仓库处理)
        /// </summary>
        private bool ModPetGoods(ClientConnection conn, RoleState role, Request req)
        {
            int modType = req.Int(1);
            long dbID = req.Long(2);
            int site = req.Int(5);
            int bagIndex = req.Int(7);
            GoodsData pet = FindGoods(role.PetGoods, dbID) ?? FindGoods(role.EquipPets, dbID);
            if (null == pet)
            {
                GoodsData goods = FindGoods(role.Data.GoodsDataList, dbID);
                if (null == goods || site != SitePetBag)
                {
                    return false;
                }
                GoodsInfo info = Tables.GetGoods(goods.GoodsID);
                if (null == info || info.Categoriy != (int)ItemCategory.PET || goods.Using > 0)
                {
                    SendFairyError(conn, FairyErrorCode.NoHaveFairy);
                    return true;
                }
                role.Data.GoodsDataList.Remove(goods);
                MovePet(role, goods, SitePetBag, role.PetGoods.Count);
                AddPetTuJian(role, goods.GoodsID);
                conn.SendProto((int)TCPGameServerCmds.CMD_SPR_MOD_GOODS, ModGoodsReply(goods, modType));
                return true;
            }

            if (site == SiteEquipPet && role.PetGoods.Contains(pet))
            {
                if (bagIndex < 0 || bagIndex >= PetSlots)
                {
                    SendFairyError(conn, FairyErrorCode.FeingdOutError);
                    return true;
                }
                GoodsData inSlot = null;
                foreach (GoodsData other in role.EquipPets)
                {
                    if (other.BagIndex == bagIndex)
                    {
                        inSlot = other;
                    }
                    else if (other.GoodsID == pet.GoodsID)
                    {
                        SendFairyError(conn, FairyErrorCode.FeingdinCountError);
                        return true;
                    }
                }
                if (null != inSlot)
                {
                    MovePet(role, inSlot, SitePetBag, role.PetGoods.Count);
                    conn.SendProto((int)TCPGameServerCmds.CMD_SPR_MOD_GOODS, ModGoodsReply(inSlot, modType));
                }
                MovePet(role, pet, SiteEquipPet, bagIndex);
            }
            else if (site == SitePetBag && role.EquipPets.Contains(pet))
            {
                MovePet(role, pet, SitePetBag, role.PetGoods.Count);
            }
            else if (site == SiteBag)
            {
                if (BagUsed(role) >= role.Data.BagNum)
                {
                    SendFairyError(conn, FairyErrorCode.NoBaoKongJiangError);
                    return true;
                }
                role.PetGoods.Remove(pet);
                role.EquipPets.Remove(pet);
                pet.Site = SiteBag;
                pet.Using = 0;
                pet.BagIndex = FreeBagIndex(role);
                role.Data.GoodsDataList.Add(pet);
            }
            else
            {
                SendFairyError(conn, FairyErrorCode.OperatorError);
                return true;
            }
            conn.SendProto((int)TCPGameServerCmds.CMD_SPR_MOD_GOODS, ModGoodsReply(pet, modType));
            return true;
        }

        /// <summary>
        /// 精灵收入图鉴(RoleData.FairyQualityTuJian "精灵ID,精灵ID", 精灵ID即物品ID), 告诉客户端(1830)
        /// </summary>
        private static void AddPetTuJian(RoleState role, int petID)
        {
            string tuJian = role.Data.FairyQualityTuJian ?? string.Empty;
            if (Array.IndexOf(tuJian.Split(','), petID.ToString()) >= 0)
            {
                return;
            }
            role.Data.FairyQualityTuJian = string.IsNullOrEmpty(tuJian) ? petID.ToString() : tuJian + "," + petID;
            role.Conn.SendFields(1830, role.Data.FairyQualityTuJian);
        }

        /// <summary>
        /// 精灵放到精灵背包(4000)或上阵的位置(5000)
        /// </summary>
        private static void MovePet(RoleState role, GoodsData pet, int site, int bagIndex)
        {
            role.PetGoods.Remove(pet);
            role.EquipPets.Remove(pet);
            pet.Site = site;
            pet.BagIndex = bagIndex;
            (site == SiteEquipPet ? role.EquipPets : role.PetGoods).Add(pet);
        }
    }
}
