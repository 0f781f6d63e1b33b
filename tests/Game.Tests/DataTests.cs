using System;
using System.Collections.Generic;
using Server.Data;
using Server.Tools;
using Xunit;

namespace Game.Tests
{
    public class DataTests
    {
        [Fact]
        public void RoleDataComesBackFromTheWireAsTheHandlersReadIt()
        {
            // The server's side: a role with one item in its bag and one common-use parameter.
            RoleData sent = new RoleData();
            sent.RoleID = 1001;
            sent.RoleName = "测试角色";
            sent.Level = 35;
            sent.Occupation = 2;
            sent.GoodsDataList = new List<GoodsData>();
            sent.GoodsDataList.Add(new GoodsData() { Id = 7, GoodsID = 1001, GCount = 3, BagIndex = 4 });
            sent.RoleCommonUseIntPamams = new Dictionary<int, int>() { { 5, 9 } };
            byte[] body = DataHelperEx.ObjectToBytes(sent);

            // MUSocketConnectEventArgs.NotifyRecvDataStream copies the packet's count bytes out of the
            // larger receive buffer into the event's own bytesData, which the handlers then decode.
            byte[] received = new byte[body.Length + 16];
            Array.Copy(body, received, body.Length);
            byte[] bytesData = new byte[body.Length];
            DataHelper.CopyBytes(bytesData, 0, received, 0, body.Length);
            RoleData got = DataHelperEx.BytesToObject<RoleData>(bytesData, 0, bytesData.Length);

            Assert.NotNull(got);
            Assert.Equal(1001, got.RoleID);
            Assert.Equal("测试角色", got.RoleName);
            Assert.Equal(35, got.Level);
            Assert.Equal(2, got.Occupation);
            Assert.Single(got.GoodsDataList);
            Assert.Equal(1001, got.GoodsDataList[0].GoodsID);
            Assert.Equal(3, got.GoodsDataList[0].GCount);
            Assert.Equal(4, got.GoodsDataList[0].BagIndex);
            Assert.Equal(9, got.RoleCommonUseIntPamams[5]);

            // An empty body is a message whose fields all hold their defaults (a reply whose result is 0).
            Assert.Equal(0, DataHelperEx.BytesToObject<RoleData>(bytesData, 0, 0).RoleID);
        }
    }
}
