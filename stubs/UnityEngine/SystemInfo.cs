// Stand-in for the engine (UnityEngine): SystemInfo, Profiler, GL, Handheld, Network and Ping — device and
// player services. Values describe this machine where it can tell; GL and movies do nothing.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class SystemInfo
    {
        /// <summary>The machine's model as its firmware names it ("PC" when it cannot be read).</summary>
        public static string deviceModel
        {
            get
            {
                try
                {
                    string path = "/sys/devices/virtual/dmi/id/product_name";
                    if (System.IO.File.Exists(path))
                    {
                        string model = System.IO.File.ReadAllText(path).Trim();
                        if (model.Length > 0)
                        {
                            return model;
                        }
                    }
                }
                catch (Exception)
                {
                }
                return "PC";
            }
        }

        public static bool graphicsMultiThreaded
        {
            // This stub always gives false, whereas Unity reports whether the engine renders on a
            // separate thread.
            get { return false; }
        }

        /// <summary>Processor frequency in MHz (0 when unknown).</summary>
        public static int processorFrequency
        {
            // This stub always gives 0, whereas Unity reports the processor's actual frequency.
            get { return 0; }
        }
    }

    public static class Profiler
    {
        /// <summary>Memory of an object's native data; here 0, no native data exists.</summary>
        public static int GetRuntimeMemorySize(Object o)
        {
            // Unlike Unity's measured native memory, this stub estimates a texture at 4 bytes per
            // pixel: 256x256 gives 262144. Any other object gives 0.
            Texture t = o as Texture;
            if (t != null)
            {
                return t.width * t.height * 4;
            }
            return 0;
        }

        public static uint GetMonoUsedSize()
        {
            return (uint)Math.Min(GC.GetTotalMemory(false), uint.MaxValue);
        }

        public static uint GetMonoHeapSize()
        {
            return (uint)Math.Min(GC.GetGCMemoryInfo().HeapSizeBytes, uint.MaxValue);
        }
    }

    public static class GL
    {
        /// <summary>
        /// The body is empty here, whereas Unity sends the event to native rendering plugins.
        /// </summary>
        public static void IssuePluginEvent(int eventID)
        {
        }
    }

    public enum FullScreenMovieControlMode
    {
        CancelOnInput = 2,
    }

    public static class Handheld
    {
        /// <summary>No movie player here: returns at once, as if the movie was cancelled.</summary>
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            return false;
        }
    }

    public struct NetworkPlayer
    {
        public string ipAddress
        {
            get
            {
                try
                {
                    IPAddress[] addresses = Dns.GetHostAddresses(Dns.GetHostName());
                    for (int i = 0; i < addresses.Length; i++)
                    {
                        if (addresses[i].AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(addresses[i]))
                        {
                            return addresses[i].ToString();
                        }
                    }
                }
                catch (SocketException)
                {
                }
                return "127.0.0.1";
            }
        }
    }

    public sealed class Network
    {
        public static NetworkPlayer player
        {
            get { return new NetworkPlayer(); }
        }
    }

    /// <summary>An ICMP echo to the address; isDone once answered or failed, time in ms (-1 when no answer).</summary>
    public sealed class Ping
    {
        private volatile bool m_IsDone;
        private int m_Time = -1;

        public Ping(string address)
        {
            this.ip = address;
            Task.Run(async () =>
            {
                try
                {
                    using (System.Net.NetworkInformation.Ping p = new System.Net.NetworkInformation.Ping())
                    {
                        System.Net.NetworkInformation.PingReply reply = await p.SendPingAsync(address, 5000);
                        if (reply.Status == System.Net.NetworkInformation.IPStatus.Success)
                        {
                            m_Time = (int)reply.RoundtripTime;
                        }
                    }
                }
                catch (Exception)
                {
                }
                m_IsDone = true;
            });
        }

        public string ip { get; private set; }

        public bool isDone
        {
            get { return m_IsDone; }
        }

        public int time
        {
            get { return m_Time; }
        }
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; }
    }

    /// <summary>Layers by name: the built-in ones, then each new name gets the next free layer from 8.</summary>
    public struct LayerMask
    {
        private static readonly string[] s_Names = new string[32];
        private int m_Mask;

        static LayerMask()
        {
            s_Names[0] = "Default";
            s_Names[1] = "TransparentFX";
            s_Names[2] = "Ignore Raycast";
            s_Names[4] = "Water";
            s_Names[5] = "UI";
        }

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask m;
            m.m_Mask = intVal;
            return m;
        }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
            {
                return -1;
            }
            lock (s_Names)
            {
                for (int i = 0; i < s_Names.Length; i++)
                {
                    if (s_Names[i] == layerName)
                    {
                        return i;
                    }
                }
                // Unity returns -1 for a name that is not defined among the project's layers. Here
                // an unknown name instead claims the first empty slot from 8 upward, so the first
                // new name gets 8 and the next gets 9. Once slots 8 to 31 are full it gives -1,
                // and GetMask then leaves that name out.
                for (int i = 8; i < s_Names.Length; i++)
                {
                    if (s_Names[i] == null)
                    {
                        s_Names[i] = layerName;
                        return i;
                    }
                }
            }
            return -1;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            for (int i = 0; i < layerNames.Length; i++)
            {
                int layer = NameToLayer(layerNames[i]);
                if (layer >= 0)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }
}
