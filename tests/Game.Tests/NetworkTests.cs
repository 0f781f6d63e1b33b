/*
 * Tests the client's TCP layer against a plain TcpListener on a loopback port chosen by the
 * system, speaking the frame format by hand. ConnectGame resets the client's global data and game
 * object and connects. The server side then reads the first frame, which the client sends on its
 * own. One test checks how a request is framed. The other writes replies back and pumps the
 * main-thread queue until a handler has applied one. Each test disconnects and stops the listener
 * in finally, so a failed assertion leaves no socket open for the next.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class NetworkTests
    {
        // One frame as TCPClient writes and reads it: int32 length (2 + body), uint16 command id, body.
        private static void ReadFrame(NetworkStream stream, out int cmdID, out string body)
        {
            // The 6-byte header is little-endian: bytes 0–3 hold the length and bytes 4–5 the
            // command id. The length counts the id's two bytes, so the body is length − 2; for
            // "1001:7:10" the length is 11 and 9 body bytes follow.
            byte[] header = ReadExactly(stream, 6);
            int length = header[0] | (header[1] << 8) | (header[2] << 16) | (header[3] << 24);
            cmdID = header[4] | (header[5] << 8);
            body = Encoding.UTF8.GetString(ReadExactly(stream, length - 2));
        }

        private static byte[] ReadExactly(NetworkStream stream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            // Read may return fewer bytes than asked, so the loop repeats. A return of 0 means the
            // peer closed, and it fails the test instead of spinning.
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                Assert.True(n > 0, "connection closed");
                read += n;
            }
            return buffer;
        }

        private static void WriteFrame(NetworkStream stream, int cmdID, string body)
        {
            // Lays out the same header ReadFrame parses, low byte first, so the client reads these
            // frames like any from a server.
            byte[] data = Encoding.UTF8.GetBytes(body);
            int length = 2 + data.Length;
            byte[] frame = new byte[6 + data.Length];
            frame[0] = (byte)length;
            frame[1] = (byte)(length >> 8);
            frame[2] = (byte)(length >> 16);
            frame[3] = (byte)(length >> 24);
            frame[4] = (byte)cmdID;
            frame[5] = (byte)(cmdID >> 8);
            Buffer.BlockCopy(data, 0, frame, 6, data.Length);
            stream.Write(frame, 0, frame.Length);
        }

        private static TcpClient ConnectGame(TcpListener listener)
        {
            // what an earlier client in this process left queued for the main thread runs against its own state
            MainGame.RunQueuedActions();
            // Fresh global data and a new game object keep one test's state out of the next. The
            // user and role ids set here are what the frames carry: u1 in the first frame, 1001 in
            // requests.
            Global.Data = new GData();
            GameInstance.Game = new TCPGame();
            GameInstance.Game.CurrentSession.UserID = "u1";
            GameInstance.Game.CurrentSession.RoleID = 1001;
            IPEndPoint ep = (IPEndPoint)listener.LocalEndpoint;
            // The listener was bound to port 0, so its LocalEndpoint gives the port the system
            // chose.
            GameInstance.Game.Connect(ep.Address.ToString(), ep.Port);
            TcpClient server = listener.AcceptTcpClient();
            // A five-second receive timeout makes a missing frame fail the read instead of hanging
            // the test.
            server.ReceiveTimeout = 5000;
            return server;
        }

        [Fact]
        public void RequestIsSentAsOneFrameWithItsCommandId()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                using (TcpClient server = ConnectGame(listener))
                {
                    NetworkStream stream = server.GetStream();
                    int cmdID;
                    string body;
                    // The client sends command 80 on connecting, with a body that starts with the
                    // user id. Reading it first means the next frame read is the request's.
                    ReadFrame(stream, out cmdID, out body);
                    Assert.Equal(80, cmdID);
                    Assert.StartsWith("u1:", body);

                    GameInstance.Game.SpriteRunNPCScript(7, 10);
                    ReadFrame(stream, out cmdID, out body);
                    Assert.Equal(415, cmdID);
                    // The body is the session's role id followed by the call's two arguments,
                    // joined by colons.
                    Assert.Equal("1001:7:10", body);
                }
            }
            finally
            {
                GameInstance.Game.Disconnect();
                listener.Stop();
            }
        }

        [Fact]
        public void ReceivedPacketReachesItsPlayZoneHandler()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                using (TcpClient server = ConnectGame(listener))
                {
                    PlayZone playZone = new GameObject("PlayZone").AddComponent<PlayZone>();
                    // The handler is subscribed before any frame is written back, so no reply can
                    // arrive unhandled.
                    GameInstance.Game.SocketCommand += playZone.GameSocketCommand;

                    NetworkStream stream = server.GetStream();
                    int cmdID;
                    string body;
                    ReadFrame(stream, out cmdID, out body);
                    // The first frame is answered with command 80 and "0". Command 212 with
                    // "1001:5" is then expected to set GMAuth to 5.
                    WriteFrame(stream, 80, "0");
                    WriteFrame(stream, 212, "1001:5");

                    Stopwatch sw = Stopwatch.StartNew();
                    // Received packets are applied through the main-thread queue, so the loop runs
                    // the queue every 10 ms until GMAuth is 5 or five seconds pass.
                    while (Global.Data.GMAuth != 5 && sw.ElapsedMilliseconds < 5000)
                    {
                        MainGame.RunQueuedActions();
                        System.Threading.Thread.Sleep(10);
                    }
                    Assert.Equal(5, Global.Data.GMAuth);
                }
            }
            finally
            {
                GameInstance.Game.Disconnect();
                listener.Stop();
            }
        }
    }
}
