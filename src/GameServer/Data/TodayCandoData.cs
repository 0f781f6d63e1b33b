using ProtoBuf;

namespace GameServer.Data
{
    /// <summary>
    /// 今天还能做的事 (服务器回复 QUERY_TODAYCANDOINFO 的一项)
    /// </summary>
    [ProtoContract]
    public class TodayCandoData
    {
    }
}
