/*
 * Builds receive-event arguments for one TCP message and hands them to the client's
 * NotifyRecvData. If TCPCmdHandler.ProtoUnmarshalFuncs has a decoder for the command id, the
 * decoded object is delivered in objectData. Otherwise the raw payload is copied and delivered
 * with a null fields array. The fields getter then decodes those bytes as UTF-8 and splits them on
 * ':' the first time it is read. NotifyRecvDataStream returns true on every path that completes.
 */
using System;
using System.Text;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;

namespace AldaRix.GameEngine.Network
{
	public class MUSocketConnectEventArgs : SocketConnectEventArgs
	{
		public MUSocketConnectEventArgs()
		{
			
		}

		/// <summary>
		/// Count of valid bytes in bytesData; the fields getter decodes only this many bytes.
		/// </summary>
		private int _bytecout = 0;
		public new string[] fields{
			get{
				// Decoding happens only when no fields were assigned and raw bytes exist, and the
				// result is cached in base.fields, so later reads skip it; for example the bytes
				// of "3:abc:" become ["3","abc",""].
				if(base.fields == null && bytesData != null){
					string strTemp = new UTF8Encoding().GetString(bytesData,0,_bytecout);
					base.fields = strTemp.Split(new char[]{':'});
				}
				
				return base.fields;
			}
			set{
				base.fields = value;
			}
		}

		//接收非字符串数据并包装
		public static bool NotifyRecvDataStream(TCPClient client , int nID , byte[] data , int count , bool isString = false , int version = 1)
		{
			
			byte[] src = null;
			string[] strParams = null;
			if(TCPCmdHandler.ProtoUnmarshalFuncs != null)
			{
				UnmarshalFun unmarshalFun;
				if(TCPCmdHandler.ProtoUnmarshalFuncs.TryGetValue(nID , out unmarshalFun))
				{
					client.NotifyRecvData(new MUSocketConnectEventArgs()
					                      {
						RemoteEndPoint = client.GetRemoteEndPoint(),
						Error = "Success",
						NetSocketType = (int)EnumSocketType.Tcp,
						CmdID = nID,
						objectData = unmarshalFun(data , 0 ,count)
						//接收方解析后调用回调函数抛出去
					                      });
				}
				else
				{
					// A fresh array of exactly count bytes is stored, so the event args do not
					// share the caller's buffer.
					src = new byte[count];
					Server.Tools.DataHelper.CopyBytes(src , 0, data , 0 , count);
					client.NotifyRecvData(new MUSocketConnectEventArgs()
					                      {
						RemoteEndPoint = client.GetRemoteEndPoint(),
						Error = "Success",
						NetSocketType = (int)EnumSocketType.Tcp,
						CmdID = nID,
						fields = strParams,
						bytesData = src,
						_bytecout = count,
					})
						;
				}
			}
			else
			{
				src = new byte[count];
				Server.Tools.DataHelper.CopyBytes(src , 0, data , 0 , count);
				client.NotifyRecvData(new MUSocketConnectEventArgs()
				                      {
					RemoteEndPoint = client.GetRemoteEndPoint(),
					Error = "Success",
					NetSocketType = (int)EnumSocketType.Tcp,
					CmdID = nID,
					fields = strParams,
					bytesData = src,
					_bytecout = count,
				})
					;
			}
			return true;
		}
	}
}
