// Stand-in for the Tencent GSDK network-quality service (com.tencent.gsdk): a session opened with Start and
// closed with End, and the events reported during it. Nothing is sent anywhere; the current session and
// every event are kept here.
using System.Collections.Generic;

namespace com.tencent.gsdk
{
    public class GSDK
    {
        public class Event
        {
            public int type;
            public bool isOk;
            public string info;
        }

        public static bool isRunning;

        public static int zoneId;

        public static string tag;

        public static string serverIp;

        public static readonly List<Event> events = new List<Event>();

        public static void Start(int zoneId, string tag, string serverIp)
        {
            GSDK.zoneId = zoneId;
            GSDK.tag = tag;
            GSDK.serverIp = serverIp;
            isRunning = true;
        }

        public static void End()
        {
            isRunning = false;
        }

        public static void SetEvent(int type, bool isOk, string info)
        {
            Event e = new Event();
            e.type = type;
            e.isOk = isOk;
            e.info = info;
            events.Add(e);
        }
    }
}
