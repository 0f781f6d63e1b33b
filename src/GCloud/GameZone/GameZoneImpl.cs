/*
 * Bridges Unity to an Android Java game-zone object through JNI. The constructor fetches the Java
 * singleton and the Unity player's current activity. Initialize hands that activity plus the game
 * id and key to Java, and SetUserInfo and Show push role and account data before opening the view.
 * Callback messages arrive as JSON strings through AddToCallbackQueue. The lock on the queue lets
 * enqueue and dequeue run on different threads, and Update drains the queue on the caller's thread
 * into HandleCallbackMsg, which invokes the stored OpenHandler.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace GCloud.GameZone
{
	public class GameZone
	{

		/// <summary>
		/// Callers see only the IGameZone interface; the object is the shared instance held by the
		/// Singleton base.
		/// </summary>
		public static IGameZone GetInstance(){

			return GameZoneImpl.Instance;
		}
	}

	public class GameZoneImpl : Singleton<GameZoneImpl>, IGameZone
	{
		string unityPlayerClazz = "com.unity3d.player.UnityPlayer";
		string gameZoneClazz = "com.tencent.gcloud.gamezone.api.GameZone";

		AndroidJavaClass gameZoneClass;
		AndroidJavaObject gameZoneInstance;

		AndroidJavaObject currentActivity;


		Queue<string> mDataQueue = new Queue<string>();


		OpenHandler mOpenHandler;

		/// <summary>
		/// These Java lookups run once, when the singleton is first built; the null checks in
		/// Initialize and Show test the fields set here.
		/// </summary>
		GameZoneImpl()
		{
			gameZoneClass = new AndroidJavaClass(gameZoneClazz);
			gameZoneInstance = gameZoneClass.CallStatic<AndroidJavaObject>("getInstance");

			AndroidJavaClass player = new AndroidJavaClass(unityPlayerClazz);
			currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
		}

		#region IGameZone implementation

		public void Initialize (InitInfo initInfo)
		{
			
			if(gameZoneInstance == null){
				Debug.Log("gameZoneInstance is null");
				return;
			}
			
			if(currentActivity == null){
				Debug.Log("currentActivity is null");
				return;
			}

			// Each Initialize call sends setActivity before initialize.
			gameZoneInstance.Call("setActivity", currentActivity);
			gameZoneInstance.Call("initialize", initInfo.gameID, initInfo.gameKey);

		}

		public void SetUserInfo(UserInfo userInfo)
		{
			if (userInfo == null)
			{
				Debug.LogError("userInfo is null");
				return;
			}
			gameZoneInstance.Call("setUserInfo", userInfo.userName, userInfo.zoneID, userInfo.zoneName, userInfo.userHeadUrl, userInfo.gameLevel, userInfo.groupName);
		}

		public void Show(AccountInfo accountInfo)
		{
			
			if(gameZoneInstance == null){
				Debug.Log("gameZoneInstance is null");
				return;
			}
			// The platform enum is passed as its integer value to the Java method.
			gameZoneInstance.Call("setAccountInfo", (int)accountInfo.platform, accountInfo.userID, accountInfo.accessToken);
			gameZoneInstance.Call("show", accountInfo.userID);
		}
		
		public void Show(AccountInfo accountInfo, string openID)
		{
			
			if(gameZoneInstance == null){
				Debug.Log("gameZoneInstance is null");
				return;
			}
			gameZoneInstance.Call("setAccountInfo", (int)accountInfo.platform, accountInfo.userID, accountInfo.accessToken);
			// Unlike the one-argument overload, which opens with userID, this one passes a
			// separate openID to show.
			gameZoneInstance.Call("show", openID);
		}

		public void SetOpenDelegate(OpenHandler handler)
		{
			mOpenHandler = handler;
		}

		#endregion

		/// <summary>
		/// Takes at most one message per call. When the queue is empty msg stays null, and
		/// HandleCallbackMsg then does nothing. The handler runs after the lock is released, so the
		/// callback never runs while the queue is held.
		/// </summary>
		public void Update()
		{
			string msg = null;
			lock (mDataQueue)
			{
				if (mDataQueue.Count > 0)
				{
					msg = mDataQueue.Dequeue();
				}
				
				
			}
			HandleCallbackMsg(msg);
		}

		public void AddToCallbackQueue(string msg){
			lock (mDataQueue)
			{
				mDataQueue.Enqueue(msg);
			}
		}


		public void HandleCallbackMsg(string msg)
		{
			if (msg != null)
			{
				try
				{
					Debug.Log("GameZone handle msg " + msg);
					// A message is read as a JSON object with an integer "cmd". For OpenGameZone
					// it also reads "isOpen", so isOpen true calls the handler with true. Other
					// cmd values are ignored. A missing key, a non-object payload or a failed
					// conversion throws into the catch and only logs a warning.
					Dictionary<string, System.Object> param = Json.Deserialize(msg) as Dictionary<string, System.Object>;

					MessageCMD cmd = (MessageCMD)Convert.ToInt32(param["cmd"]);

					if (cmd == MessageCMD.OpenGameZone)
					{
						bool isOpen = Convert.ToBoolean(param["isOpen"]);
						if (mOpenHandler != null)
						{
							mOpenHandler(isOpen);
						}
					}
				}
				catch (Exception ex)
				{
					Debug.LogWarning("GameZone handle msg " + ex.ToString());
				}
			}
		}
	}
}
