using System.Text;
using AldaRix.GameEngine.Network;
using Server.Data;
using Xunit;

namespace Game.Tests
{
    public class SocketArgsTests
    {
        [Fact]
        public void ReceivedPacketIsHandedOnAsFieldsOrAsItsDecodedObject()
        {
            TCPClient client = new TCPClient(1);
            MUSocketConnectEventArgs got = null;
            client.SocketConnect += (sender, e) => { got = (MUSocketConnectEventArgs)e; };

            // A string command: only the packet's count bytes of the larger receive buffer, in a copy of
            // their own, split on ':' when the handler reads the fields.
            byte[] buffer = new byte[64];
            byte[] body = Encoding.UTF8.GetBytes("1001:角色:35");
            body.CopyTo(buffer, 0);
            buffer[body.Length] = (byte)':';
            Assert.True(MUSocketConnectEventArgs.NotifyRecvDataStream(client, 212, buffer, body.Length));
            buffer[0] = (byte)'9';
            Assert.Equal(212, got.CmdID);
            Assert.Equal("Success", got.Error);
            Assert.Equal((int)EnumSocketType.Tcp, got.NetSocketType);
            Assert.Equal(body.Length, got.bytesData.Length);
            Assert.Equal(new[] { "1001", "角色", "35" }, got.fields);
            Assert.Null(got.objectData);

            // A command with a registered protobuf unmarshaller (93: move end) arrives as its object only.
            byte[] move = DataHelperEx.ObjectToBytes(new SCMoveEnd() { RoleID = 1001, MapCode = 6, ToMapX = 40 });
            Assert.True(MUSocketConnectEventArgs.NotifyRecvDataStream(client, 93, move, move.Length));
            SCMoveEnd end = Assert.IsType<SCMoveEnd>(got.objectData);
            Assert.Equal(1001, end.RoleID);
            Assert.Equal(6, end.MapCode);
            Assert.Equal(40, end.ToMapX);
            Assert.Null(got.bytesData);
            Assert.Null(got.fields);
        }
    }
}
