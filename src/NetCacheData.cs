/*
 * Holds one cached protocol response for a command id, with an expiry moment fixed at construction
 * from the manager's per-command cache time. Update marks the entry dead once
 * Time.realtimeSinceStartup reaches that moment, and the owner removes it.
 */
using UnityEngine;
using AldaRix.GameEngine.Network;

/// <summary>
/// 网络协议缓存类
/// </summary>
public class NetCacheData {

	private int _cmdId;					//命令字符串
	private MUSocketConnectEventArgs _MUSocketConnectEventArgs;	//协议数据
	private float _endTime;				//到期系统时间
	private bool _isDie;				//是否死亡

	public NetCacheData(int _cmdId , MUSocketConnectEventArgs _MUSocketConnectEventArgs){
		this._cmdId = _cmdId;
		this._MUSocketConnectEventArgs = _MUSocketConnectEventArgs;
		// Cache time is in seconds; an unregistered command yields 0, so the entry dies on its
		// first Update.
		float f = NetCacheDataManager.Instance.GetCmdCacheTime (_cmdId);

		_endTime = Time.realtimeSinceStartup + f;
		_isDie = false;
	}

	public int CmdId{
		get{return _cmdId;}
		set{_cmdId = value;}
	}

	public MUSocketConnectEventArgs MUSocketConnectEventArgs{
		get{return _MUSocketConnectEventArgs;}
		set{_MUSocketConnectEventArgs = value;}
	}

	public bool IsDie{
		get{return _isDie;}
		set{_isDie = value;}
	}

	public void Update()
	{
		if(_isDie){
			return;
		}

		if(Time.realtimeSinceStartup >= _endTime){
			_isDie = true;
		}
	}

	/// <summary>
	/// Only drops the event-args reference; marking IsDie and removing the entry from the
	/// dictionary are left to the caller.
	/// </summary>
	public void Destroy(){
		_MUSocketConnectEventArgs = null;
	}
}
