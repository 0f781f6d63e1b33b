// 游戏服务器的替身(stand-in for the game's servers): 精灵. 角色上阵(备战)的精灵是物品(Site 5000), 存在RoleState.EquipPets;
// 请求740 "RoleID"(GETDAMONGOODSLIST), 回复上阵精灵的List<GoodsData>. 精灵组合(PetGroupProperty.xml)由客户端按
// 上阵精灵判断是否激活.
using System.Collections.Generic;
using Server.Data;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>
        /// 上阵(备战)的精灵
        /// </summary>
        public List<GoodsData> EquipPets = new List<GoodsData>();
    }

    public partial class World
    {
        private void RegisterPets()
        {
            On(740, EquipPetList);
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
    }
}
