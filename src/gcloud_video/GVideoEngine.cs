/*
 * Implements IGVideo as a lazily created scene singleton component. Instance reuses a GVideoEngine
 * already in the scene, or else creates a GameObject kept across scene loads. After OnDestroy it
 * returns null. NoticeMessage decodes a packed binary message into fields. OnGUI forwards to
 * Render, and the interface methods return GVIDEO_SUCC, or IntPtr.Zero for the plugin context.
 */
using UnityEngine;
using System;
using System.Text;

namespace gcloud_video
{
	//移动理播放器
	public class GVideoEngine : IGVideo
	{
		private static GVideoEngine _instance;
		private static object _lock = new object();
		
		/// <summary>
		/// Nothing here sets this back to false, so after any destroy Instance returns null for the
		/// rest of the process.
		/// </summary>
		private static bool applicationIsQuitting = false;
		
		public static GVideoEngine Instance
		{
			get
			{
				if (applicationIsQuitting) {
					Debug.Log("[Singleton] Instance '"+ typeof(GVideoEngine) +
					          "' already destroyed on application quit." +
					          " Won't create again - returning null.");
					return null;
				}
				
				// Holding the lock makes the search and the creation one step, so concurrent
				// callers get the same instance.
				lock(_lock)
				{
					if (_instance == null)
					{
						_instance = (GVideoEngine) FindObjectOfType(typeof(GVideoEngine));
						
						// With two or more components present, it logs and returns the first one
						// found, and creates nothing. _instance is already set, so later calls
						// skip the search.
						if ( FindObjectsOfType(typeof(GVideoEngine)).Length > 1 )
						{
							Debug.Log("[Singleton] Something went really wrong " +
							          " - there should never be more than 1 singleton!" +
							          " Reopenning the scene might fix it.");
							return _instance;
						}
						
						if (_instance == null)
						{
							GameObject singleton = new GameObject();   //动态创建一个空Object
							_instance = singleton.AddComponent<GVideoEngine>();	//生成Singleton<T> Instance给当前场景
							singleton.name = "GVideoEngine";
							
							// Keeps the created object, and so the engine, alive across scene
							// changes.
							DontDestroyOnLoad(singleton);//确保Singleton在载入Scene不会被销毁
							
							Debug.Log("[Singleton] An instance of " + typeof(GVideoEngine) + 
							          " is needed in the scene, so '" + singleton +
							          "' was created with DontDestroyOnLoad.");
						} else {
							Debug.Log("[Singleton] Using instance already created: " +
							          _instance.gameObject.name);
						}
					}
					
					return _instance;
				}
			}
		}
		
		/// <summary>
		/// Unity calls this when the component is destroyed, including on application quit.
		/// </summary>
		public void OnDestroy() 
		{
			applicationIsQuitting = true;
		}
		
		private int pollBufLen = 2048;
		
		private byte[] pollBuf;
		private NoticeMessage pollMsg;
		private bool inited = false;
		
		//消息通知
		public class NoticeMessage
		{
			public int what;
			public int intArg1;
			public int intArg2;
			public string strArg;
			public byte[] custom;
			public int datalen;
			
			public NoticeMessage()
			{
				this.what = -1;
				this.intArg1 = 0;
				this.intArg2 = 0;
				this.strArg = String.Empty;
				this.datalen = 0;
				// The 2048-byte buffer is allocated once. clear resets datalen but leaves these
				// bytes in place.
				this.custom = new byte[2048];
			}
			public void clear()
			{
				this.what = -1;
				this.intArg1 = 0;
				this.intArg2 = 0;
				this.strArg = String.Empty;
				this.datalen = 0;
			}
			/// <summary>
			/// Layout in host byte order: int what, int intArg1, int intArg2, int string length,
			/// the string bytes (decoded with Encoding.Default), int datalen, then datalen bytes
			/// copied into custom. For example, length 5 and datalen 3 put the string at bytes
			/// 16-20, datalen at 21-24 and custom data at 25-27, 28 bytes in all. If buflen is
			/// under 4, it logs and leaves every field unchanged.
			/// </summary>
			public void ParseFrom(byte[] buf, int buflen)
			{
				int offset = 0;
				
				//解析code
				if( buflen - offset < sizeof(int) )
				{
					Debug.Log("notifymsg,parse error, buf small then sizeof(int)");
					return;
				}
				this.what = BitConverter.ToInt32(buf, offset);
				offset += sizeof(int);

				this.intArg1 = BitConverter.ToInt32(buf, offset);
				offset += sizeof(int);

				this.intArg2 = BitConverter.ToInt32(buf, offset);
				offset += sizeof(int);

				int len = BitConverter.ToInt32(buf, offset);
				offset += sizeof(int);

				// A zero length gives an empty string with no copy, and the offset does not move.
				if (len == 0)
				{
					this.strArg = String.Empty;
				}
				else
				{
					byte[] strPlay = new byte[len];
					Array.Copy(buf, offset, strPlay, 0, len);
					this.strArg = System.Text.Encoding.Default.GetString(strPlay);
				}

				offset += len;
			
				this.datalen = BitConverter.ToInt32(buf, offset);
				offset += sizeof(int);
		
				// Copies nothing when datalen is zero or negative. Only the first datalen bytes of
				// custom belong to this message.
				if (this.datalen > 0) {
					Array.Copy(buf, offset, this.custom, 0, this.datalen);
				}
			}
		}
		
		//unity回掉
		public void OnGUI() 
		{
			// Unity can call OnGUI several times per frame, once per GUI event, so Render may run
			// more than once a frame.
			Render();
		}

		//引擎初始化
		public override GVideoErrno Init()
		{
			return GVideoErrno.GVIDEO_SUCC;
		}
		
		//引擎去初始化
		public override GVideoErrno Deinit()
		{
			return GVideoErrno.GVIDEO_SUCC;
		}
		
		//poll消息循环
		public override void Poll()
		{
		}
		

		//设置视频URL地址
		public override GVideoErrno SetLiveURL(string URL)
		{
			return GVideoErrno.GVIDEO_SUCC;

		}
		
		//开始播放视频
		public override GVideoErrno StartLive()
		{

			return GVideoErrno.GVIDEO_SUCC;
		}
		//停止播放视频
		public override GVideoErrno StopLive()
		{
			return GVideoErrno.GVIDEO_SUCC;
		}

		//设置视频在屏幕的大小
		public override GVideoErrno SetLiveFrame(float x, float y, float width, float height)
		{

			return GVideoErrno.GVIDEO_SUCC;
		}
		
		//在unity render帧中，视频画面渲染接口
		public override GVideoErrno Render()
		{
			return GVideoErrno.GVIDEO_SUCC;
		}

		//设置上报相关数据
		public override GVideoErrno SetReportInfo(string appid, string roomid, string anchorqq, string uin, string roomname)
		{
			return GVideoErrno.GVIDEO_SUCC;
		}

		//获取解码插件上下文
		public override IntPtr GetExtensionPluginContext()
		{
			return IntPtr.Zero;
		}
		//End Of Class GVideoEngine
	}
}
