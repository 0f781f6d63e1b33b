/*
 * Keeps a short-lived, per-command cache of server responses in a scene-independent singleton. A
 * caller first registers an outgoing request with REGISTER_POWER_NET_CMD. When the response
 * arrives, ADD_CMD_DATA stores it only if the command has a cache time and a pending registration,
 * then clears that registration. GET_AVAILABLE_CMD_DATA returns the entry while it is still alive.
 * REMOVE_PARENT_CMD_DATA drops entries that a later command invalidates, and Update removes
 * expired entries each frame.
 */
using UnityEngine;
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;

public class NetCacheDataManager : MonoBehaviour
{
	

	#region 静态函数区域

	static NetCacheDataManager _instance = null;
	/// <summary>
	/// Created on first access; AddComponent runs Awake right away, so the collections and
	/// registration tables exist before Instance returns.
	/// </summary>
	public static NetCacheDataManager Instance
	{
		get{
			if (_instance == null) {
				GameObject o = new GameObject ("NetCacheDataManager");
				o.layer = LayerMask.NameToLayer("MUUI");
				_instance = o.AddComponent<NetCacheDataManager> ();
			}
			return _instance;
		}
	}

	/// <summary>
	/// 添加缓存协议数据
	/// </summary>
	/// <param name="cmdId">Cmd identifier.</param>
	/// <param name="MUSocketConnectEventArgs">MUSocket connect event arguments.</param>
	public static void ADD_CMD_DATA(int cmdId , MUSocketConnectEventArgs MUSocketConnectEventArgs ){
		//缓存命令字符串
		//缓存数据字符串
		//开始计时
		//保存到字典

		NetCacheDataManager instance = Instance;

		// All three gates must pass: the command has a cache time, there is data, and a request
		// for it was registered.
		if(instance.DICT_NEED_CACHE_CMD_TIME.ContainsKey(cmdId) == false){
			return;
		}

		if(MUSocketConnectEventArgs == null){
			return;
		}

		if(instance.listPowerNetRequestCmd.Contains(cmdId) == false){
			return;
		}

		instance.AddNetCacheDataByCmd(cmdId , MUSocketConnectEventArgs);

		// The registration is consumed, so a later response for the same command is cached only
		// after another REGISTER_POWER_NET_CMD call.
		instance.UnRegisterPowerNetCmd (cmdId);


		instance = null;
	}

	/// <summary>
	/// 获取一个可用命令，并返回
	/// </summary>
	/// <returns>The cached data, or <c>null</c> if none is available.</returns>
	/// <param name="cmd">Cmd.</param>
	public static NetCacheData GET_AVAILABLE_CMD_DATA(int cmd){
		

		// Returns null both when nothing is cached and when the entry has expired but Update has
		// not yet removed it.
		return Instance.GetNetCacheDataByCmd (cmd);
	}

	/// <summary>
	/// 是否缓存此命令
	/// </summary>
	/// <returns><c>true</c>, if cache cmd is needed, <c>false</c> otherwise.</returns>
	/// <param name="cmd">Cmd.</param>
	public static bool GET_CMD_IS_CAN_CACHE(int cmd){
		return Instance.GetCmdIsCanCache (cmd);
	}

	/// <summary>
	/// 移除因关联命令引起的缓存协议数据
	/// </summary>
	/// <param name="subCmd">Sub cmd.</param>
	public static void REMOVE_PARENT_CMD_DATA(int subCmd){
		List<int> listCmd;
		NetCacheDataManager instance = Instance;

		// Looks up the cached commands that subCmd invalidates; for example CMD_SPR_SIGN_UP maps
		// to CMD_SPR_SIGN_INFO, so signing up drops the cached sign info.
		if(instance.DICT_CMD_CLEAR_CMD.TryGetValue(subCmd , out listCmd)){
			if(listCmd != null){
				for (int i = 0; i < listCmd.Count; i++) {
					instance.RemoveNetCacheDataByCmd(listCmd[i]);
				}
			}
		}
		instance = null;
	}

	/// <summary>
	/// 注册有价值的网络请求
	/// </summary>
	/// <param name="cmd">Cmd.</param>
	public static void REGISTER_POWER_NET_CMD(int cmd){
		Instance.RegisterPowerNetCmd (cmd);
	}

	/// <summary>
	/// 清除所有缓存协议数据
	/// </summary>
	public static void CLEAR_ALL_NET_CACHE_DATA(){
		Instance.ClearAllNetCacheData ();
	}

	public static void DebugLog(string format , params object[] args){


		bool bClick = false;
		if (bClick == false) {
			return;
		}
		Global.GameDebugError(format , args);
	}

	#endregion

	#region 注册的相关处理命令和相应时长

	/// <summary>
	/// Every cached command gets 30 seconds. Clear rules map a later command to the cached commands
	/// it invalidates, and one command may clear several, as CMD_SPR_ADD_GOODS clears both the
	/// HUNQI and fashion lists.
	/// </summary>
	private void RegisterAllCmd(){
		RegisterNeedCacheCmdTime (TCPGameServerCmds.CMD_SPR_GET_HUNQI_DATA, 30);
		RegisterNeedCacheCmdTime (TCPGameServerCmds.CMD_SPR_GET_FASHION_SLIST, 30);
		RegisterNeedCacheCmdTime (TCPGameServerCmds.CMD_SPR_QUERYTOTALLOGININFO, 30);
		RegisterNeedCacheCmdTime (TCPGameServerCmds.CMD_SPR_SIGN_INFO, 30);
		RegisterNeedCacheCmdTime (TCPGameServerCmds.CMD_SPR_QUERYUPLEVELGIFTINFO, 30);
		RegisterNeedCacheCmdTime (TCPGameServerCmds.CMD_SPR_QUERY_COMBAT_GIFT, 30);
		RegisterNeedCacheCmdTime (TCPGameServerCmds.CMD_SPR_QUERY_GETOLDRESINFO, 30);
		RegisterNeedCacheCmdTime (TCPGameServerCmds.CMD_SPR_SELFSALEGOODSLIST2, 30);
		RegisterNeedCacheCmdTime (TCPGameServerCmds.CMD_SPR_GETBAITANLOG, 30);
		RegisterNeedCacheCmdTime (TCPGameServerCmds.CMD_SPR_QUERYIMPETRATEINFO, 30);
		RegisterNeedCacheCmdTime (TCPGameServerCmds.CMD_SPR_GETJINDANGOODSLIST, 30);
		RegisterNeedCacheCmdTime (TCPGameServerCmds.CMD_SPR_SHIELD_DATA, 30);

		RegisterCmdClearCmd (TCPGameServerCmds.CMD_SPR_GETTOTALLOGINAWARD, TCPGameServerCmds.CMD_SPR_QUERYTOTALLOGININFO);
		RegisterCmdClearCmd (TCPGameServerCmds.CMD_SPR_SIGN_UP, TCPGameServerCmds.CMD_SPR_SIGN_INFO);
		RegisterCmdClearCmd (TCPGameServerCmds.CMD_SPR_SIGN_SUPPLEMENT, TCPGameServerCmds.CMD_SPR_SIGN_INFO);
		RegisterCmdClearCmd (TCPGameServerCmds.CMD_SPR_SIGN_RANDOM_AWARD, TCPGameServerCmds.CMD_SPR_SIGN_INFO);
		RegisterCmdClearCmd (TCPGameServerCmds.CMD_SPR_GETEVERYDAYONLINEAWARDGIFT, TCPGameServerCmds.CMD_SPR_UPDATEEVERYDAYONLINEAWARDGIFTINFO);
		RegisterCmdClearCmd (TCPGameServerCmds.CMD_SPR_GETUPLEVELGIFTAWARD, TCPGameServerCmds.CMD_SPR_QUERYUPLEVELGIFTINFO);
		RegisterCmdClearCmd (TCPGameServerCmds.CMD_SPR_GET_COMBAT_GIFT, TCPGameServerCmds.CMD_SPR_QUERY_COMBAT_GIFT);
		RegisterCmdClearCmd (TCPGameServerCmds.CMD_SPR_GET_OLDRESOURCE, TCPGameServerCmds.CMD_SPR_QUERY_GETOLDRESINFO);
		RegisterCmdClearCmd (TCPGameServerCmds.CMD_SPR_QUITFROMBANGHUI, TCPGameServerCmds.CMD_SPR_QUERY_GETOLDRESINFO);
		RegisterCmdClearCmd (TCPGameServerCmds.CMD_SPR_SHIELD_UP, TCPGameServerCmds.CMD_SPR_SHIELD_DATA);


		RegisterCmdClearCmd (TCPGameServerCmds.CMD_SPR_HUNQI_LVL_UP, TCPGameServerCmds.CMD_SPR_GET_HUNQI_DATA);
		RegisterCmdClearCmd (TCPGameServerCmds.CMD_SPR_ADD_GOODS, TCPGameServerCmds.CMD_SPR_GET_HUNQI_DATA);
		RegisterCmdClearCmd (TCPGameServerCmds.CMD_SPR_SALEGOODS2, TCPGameServerCmds.CMD_SPR_SELFSALEGOODSLIST2);
		RegisterCmdClearCmd (TCPGameServerCmds.CMD_SPR_GETMARKETPROFITMONEY, TCPGameServerCmds.CMD_SPR_GETBAITANLOG);
		RegisterCmdClearCmd (TCPGameServerCmds.CMD_SPR_EXECUTEIMPETRATE, TCPGameServerCmds.CMD_SPR_QUERYIMPETRATEINFO);

		RegisterCmdClearCmd (TCPGameServerCmds.CMD_SPR_MOD_GOODS, TCPGameServerCmds.CMD_SPR_GETJINDANGOODSLIST);
		RegisterCmdClearCmd (TCPGameServerCmds.CMD_SPR_ONEKEY_MOVE_XUNBAO_TO_BAG, TCPGameServerCmds.CMD_SPR_GETJINDANGOODSLIST);
		RegisterCmdClearCmd (TCPGameServerCmds.CMD_SPR_EXECUTEIMPETRATE, TCPGameServerCmds.CMD_SPR_GETJINDANGOODSLIST);
		RegisterCmdClearCmd (TCPGameServerCmds.CMD_CTOS_TTOO_DIG, TCPGameServerCmds.CMD_SPR_GETJINDANGOODSLIST);

		// This command is registered as clearing itself, so REMOVE_PARENT_CMD_DATA with it drops
		// its own cached entry.
		RegisterCmdClearCmd (TCPGameServerCmds.CMD_SPR_QUERY_GETOLDRESINFO, TCPGameServerCmds.CMD_SPR_QUERY_GETOLDRESINFO);

		RegisterCmdClearCmd (TCPGameServerCmds.CMD_SPR_USEGOODS, TCPGameServerCmds.CMD_SPR_GET_FASHION_SLIST);
		RegisterCmdClearCmd (TCPGameServerCmds.CMD_SPR_ADD_GOODS, TCPGameServerCmds.CMD_SPR_GET_FASHION_SLIST);
		RegisterCmdClearCmd (TCPGameServerCmds.CMD_SPR_CHAT, TCPGameServerCmds.CMD_SPR_GET_FASHION_SLIST);
		RegisterCmdClearCmd (TCPGameServerCmds.CMD_SPR_ROLEPARAMSCHANGE, TCPGameServerCmds.CMD_SPR_GET_FASHION_SLIST);
		RegisterCmdClearCmd (TCPGameServerCmds.CMD_SPR_NOTIFYFORGETTITLE, TCPGameServerCmds.CMD_SPR_GET_FASHION_SLIST);
		RegisterCmdClearCmd (TCPGameServerCmds.CMD_SPR_SETTITLESTATUS, TCPGameServerCmds.CMD_SPR_GET_FASHION_SLIST);
		RegisterCmdClearCmd (TCPGameServerCmds.CMD_SPR_NOTIFYTOCHANGETITLE, TCPGameServerCmds.CMD_SPR_GET_FASHION_SLIST);
	}

	void Awake()
	{
		// Keeps the cache and its tables alive across scene loads.
		DontDestroyOnLoad(this);

		dictNetCacheData = new DictionaryView<int, NetCacheData> ();
		listNeedDeleteNetCacheCmd = new List<int> ();
		listPowerNetRequestCmd = new List<int> ();
		DICT_NEED_CACHE_CMD_TIME = new Dictionary<int, float> ();
		DICT_CMD_CLEAR_CMD = new Dictionary<int, List<int>> ();

		// Must run after the dictionaries are created, since both registration helpers write into
		// them.
		RegisterAllCmd ();
	}


	Dictionary<int, float> DICT_NEED_CACHE_CMD_TIME;
	void RegisterNeedCacheCmdTime(TCPGameServerCmds cmds , float time){
		// The first registration for a command wins; later ones with other times are ignored.
		if(DICT_NEED_CACHE_CMD_TIME.ContainsKey((int)cmds)){
			return;
		}

		DICT_NEED_CACHE_CMD_TIME.Add ((int)cmds, time);
	}

	//后命令取消掉前命令
	Dictionary<int, List<int>> DICT_CMD_CLEAR_CMD;
	void RegisterCmdClearCmd(TCPGameServerCmds subCmd , TCPGameServerCmds parentCmd){

		List<int> listCmd;
		// An existing rule list gets parentCmd appended once, and a new subCmd gets a fresh
		// one-item list, so a parent never appears twice under one subCmd.
		if(DICT_CMD_CLEAR_CMD.TryGetValue((int)subCmd , out listCmd)){
			if(listCmd != null){
				if(listCmd.Contains((int)parentCmd) == false){
					listCmd.Add((int)parentCmd);
				}
			}
		}else{
			listCmd = new List<int> ();
			listCmd.Add((int)parentCmd);
			DICT_CMD_CLEAR_CMD.Add((int)subCmd , listCmd);
		}
	}

	List<int> listPowerNetRequestCmd;
	void RegisterPowerNetCmd(int cmd){
		if(listPowerNetRequestCmd.Contains(cmd)){
			return;
		}

		// Only cacheable commands are recorded, so a registered request always refers to a command
		// with a cache time.
		if(DICT_NEED_CACHE_CMD_TIME.ContainsKey(cmd) == false){
			return;
		}

		listPowerNetRequestCmd.Add (cmd);
	}

	void UnRegisterPowerNetCmd(int cmd){
		
		if(listPowerNetRequestCmd.Contains(cmd)){
			listPowerNetRequestCmd.Remove(cmd);
		}
	}

	#endregion

	#region 功能函数

	NetCacheData GetNetCacheDataByCmd(int cmd){

		NetCacheData o = null;
		dictNetCacheData.TryGetValue (cmd, out o);

		if(o == null || o.IsDie)
		{
			return null;
		}

		return o;
	}

	bool GetCmdIsCanCache(int cmd){

		return DICT_NEED_CACHE_CMD_TIME.ContainsKey (cmd);
	}


	/// <summary>
	/// Returns false for null data or a command without a cache time, and true after storing.
	/// </summary>
	bool AddNetCacheDataByCmd(int cmdId , MUSocketConnectEventArgs MUSocketConnectEventArgs){

		

		if(MUSocketConnectEventArgs == null){
			

			return false;
		}

		if(DICT_NEED_CACHE_CMD_TIME.ContainsKey (cmdId) == false){
			
			return false;
		}

		NetCacheData o;
		// An existing entry is marked dead, released and removed first, so storing a newer
		// response restarts its expiry timer.
		if(dictNetCacheData.TryGetValue(cmdId , out o)){
			o.IsDie = true;
			o.Destroy();
			o = null;
			dictNetCacheData.Remove(cmdId);
		}

		o = new NetCacheData (cmdId , MUSocketConnectEventArgs);
		

		dictNetCacheData.Add (cmdId , o);

		return true;
		
	}

	void RemoveNetCacheDataByCmd(int cmdId){
		
		// Goes through GetNetCacheDataByCmd, so an entry already expired is skipped here and left
		// for Update to remove.
		NetCacheData o = GetNetCacheDataByCmd (cmdId);
		if(o == null)
		{
			return;
		}

		o.IsDie = true;
		o.Destroy ();
		dictNetCacheData.Remove (cmdId);
		

	}

	public float GetCmdCacheTime(int cmd){
		float f = 0;
		// TryGetValue sets f to 0 when the command is not registered.
		DICT_NEED_CACHE_CMD_TIME.TryGetValue (cmd, out f);

		return f;
	}

	/// <summary>
	/// Clears cached entries, the pending-removal list and pending request registrations, but keeps
	/// the cache-time and clear-rule tables, so caching works again after new registrations.
	/// </summary>
	public void ClearAllNetCacheData(){
		if(dictNetCacheData != null){
			var enumerator = dictNetCacheData.GetEnumerator ();

			while(enumerator.MoveNext()){
				NetCacheData o = enumerator.Current.Value;
				if(o != null){
					o.Destroy ();
					o = null;
				}
			}

			dictNetCacheData.Clear ();
		}

		if(listNeedDeleteNetCacheCmd != null){
			listNeedDeleteNetCacheCmd.Clear ();
		}

		if(listPowerNetRequestCmd != null){
			listPowerNetRequestCmd.Clear ();
		}
	}
	#endregion

	#region Mono生命周期

	DictionaryView<int, NetCacheData> dictNetCacheData;
	List<int> listNeedDeleteNetCacheCmd;

	/// <summary>
	/// Each frame ticks every entry. Expired ids are collected and removed only after the loop, so
	/// the dictionary is not changed while it is being enumerated.
	/// </summary>
	void Update (){
		if(dictNetCacheData != null){
			var enumerator = dictNetCacheData.GetEnumerator ();

			NetCacheData o = null;
			while(enumerator.MoveNext()){
				o = enumerator.Current.Value;
				if(o != null){
					o.Update ();
					if(o.IsDie){
						o.Destroy ();
						
						// The entry is destroyed now, but its key is removed only after
						// enumeration ends.
						listNeedDeleteNetCacheCmd.Add(o.CmdId);
					}
					o = null;
				}
			}

			if(listNeedDeleteNetCacheCmd.Count > 0){
				for (int i = 0; i < listNeedDeleteNetCacheCmd.Count; i++) {
					dictNetCacheData.Remove(listNeedDeleteNetCacheCmd[i]);
				}
				listNeedDeleteNetCacheCmd.Clear ();
			}
		}
	}
	#endregion
}
