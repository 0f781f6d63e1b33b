using System;
using System.Net;

namespace AldaRix.GameEngine.Network
{
    /// <summary>
    /// Socket事件类型, 由TCPClient的SocketConnect事件带出(NetSocketType)
    /// </summary>
    public enum EnumSocketType
    {
        Connect = 0,        //连接结果, Error为"Success"时表示连接成功
        SendFailed = 1,     //发送数据失败
        ConnectFailed = 2,  //连接失败
        Disconnect = 3,     //服务器断开连接
        Tcp = 4,            //接收到服务器数据
    }

    /// <summary>
    /// 把收到的协议数据解析成对象
    /// </summary>
    public delegate object UnmarshalFun(byte[] data, int offset, int count);

    /// <summary>
    /// Socket事件处理
    /// </summary>
    public delegate void SocketConnectEventHandler(object sender, MUSocketConnectEventArgs e);

    /// <summary>
    /// Socket事件参数
    /// </summary>
    public class SocketConnectEventArgs : EventArgs
    {
        /// <summary>
        /// 远端地址
        /// </summary>
        public EndPoint RemoteEndPoint { get; set; }

        /// <summary>
        /// 错误信息, 成功时为"Success"
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// 事件类型, 取值见EnumSocketType
        /// </summary>
        public int NetSocketType { get; set; }

        /// <summary>
        /// 指令ID
        /// </summary>
        public int CmdID { get; set; }

        /// <summary>
        /// 以':'分隔的字符串数据
        /// </summary>
        public string[] fields;

        /// <summary>
        /// 收到的原始数据
        /// </summary>
        public byte[] bytesData { get; set; }

        /// <summary>
        /// 已解析的协议对象
        /// </summary>
        public object objectData { get; set; }

        /// <summary>
        /// 给玩家看的错误提示
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 失败后是否回到开始页面
        /// </summary>
        public bool ReturnStartPage { get; set; }

        /// <summary>
        /// 失败后是否弹出提示框
        /// </summary>
        public bool ShowMsgBox { get; set; }
    }
}
