/*
 * Shows one friend's entry in a friend list and reports clicks on it. SetServerState stores the
 * server record and picks a status sprite. InitFriendData attaches the click handler, which sends
 * that stored record through DPSelectedItem, so SetServerState should run first or the event
 * carries null.
 */
using UnityEngine;
using AldaRix.GameFramework.Logic;
using Server.Data;
using AldaRix.GameEngine.Logic;

public class MyFriendInGameItem : MonoBehaviour
{
    public UILabel LevelLabel;//好友等级
    public UILabel PingTaiNameLabel;//"平台用户名"
    public UILabel GameNameLabel;//角色名称
    public ShowNetImage OccSpr;//职业Sprite
    public UILabel ZhanDouLiLabel;//战斗力lable
    public UILabel ServerNameLabel;//"服务器"
    public UISprite ServerState;//服务器状态
    public UITexture HeadTexture;//角色头像图标
    private BuffServerInfo ServerInfo;//服务器信息
    public DPSelectedItemEventHandler DPSelectedItem;
    public string openid;	//环境id字符串形式
    public int roleid;	//现实角色id
    public string nickName;	//昵称
    public string roleName;//角色名称
    public long serverId;	//服务器id
    public string serverName;//服务器名称



	void Start ()
	{
	
	}
    public void InitFriendData()
    {
        // Assigning replaces any earlier onClick on this object, so calling InitFriendData twice
        // still leaves one handler.
        UIEventListener.Get(gameObject).onClick = delegate(GameObject s)
        {
            MUDebug.LogError("点击好友服务器1111" + DPSelectedItem);
            if (this.DPSelectedItem != null)
            {
                DPSelectedItemEventArgs dpSelectedItemEventArgs = new DPSelectedItemEventArgs();
                dpSelectedItemEventArgs.ID = 1;
                dpSelectedItemEventArgs.Data = ServerInfo;
                this.DPSelectedItem(this, dpSelectedItemEventArgs);
            }
        };
    }

    //设置服务器状态的显示
    public void SetServerState(BuffServerInfo info)
    {
        ServerInfo = info;
        int state = info.nStatus;
        // The checks run in order, so newstatus "1" wins over statuses 1 and 3: status 1 with
        // newstatus "1" shows "tongchang", while status 7 shows "weihu" whatever newstatus holds.
        // Any unlisted status also falls back to "tongchang".
        if (state == 7)
            ServerState.spriteName = "weihu";
        else if (state == 6 || info.newstatus == "1")//完美服（0）畅通服（1） 
            ServerState.spriteName = "tongchang";
        else if (state == 1)
            ServerState.spriteName = "yongji";
        else if (state == 3)
            ServerState.spriteName = "baoman";
        else
            ServerState.spriteName = "tongchang";
    }
}
