// Stand-in for the Tencent MSDK (Msdk): its enums and the result records it hands to the game (login record,
// friend lists, notices, QQ/WeChat group results). LitJson reads and writes GroupRet, so its parts are
// public fields that start filled in.
using System;
using System.Collections.Generic;

namespace Msdk
{
    // Numbers in the order the game's switch lists them (DalbeNo.cs); the game also sends the number as the
    // area id (1 WeChat, 2 QQ).
    public enum ePlatform
    {
        ePlatform_None,
        ePlatform_Weixin,
        ePlatform_QQ,
        ePlatform_WTLogin,
        ePlatform_QQHall,
        ePlatform_Guest
    }

    public enum eQQScene
    {
        QQScene_Session,
        QQScene_QZone
    }

    public enum eWechatScene
    {
        WechatScene_Timeline
    }

    public class LoginRet
    {
        public int flag;
        public string desc = string.Empty;
        public int platform;
        public string open_id = string.Empty;
    }

    public class PersonInfo
    {
        public string nickName = string.Empty;
        public string openId = string.Empty;
        public string pictureLarge = string.Empty;

        public override string ToString()
        {
            return string.Format("PersonInfo openId={0} nickName={1} pictureLarge={2}", openId, nickName, pictureLarge);
        }
    }

    public class RelationRet
    {
        public int flag;
        public string desc = string.Empty;
        public int platform;
        public int type;
        public List<PersonInfo> persons = new List<PersonInfo>();
    }

    public class PicInfo
    {
        public string picPath = string.Empty;
    }

    public class NoticeInfo
    {
        public List<PicInfo> picArray = new List<PicInfo>();
    }

    public class GameGuild
    {
        public string guildId = string.Empty;
        public string guildName = string.Empty;
        public string zoneId = string.Empty;
    }

    public class QQGroupInfo
    {
        public string groupName = string.Empty;
        public string groupOpenid = string.Empty;
        public string groupKey = string.Empty;
        public string unionid = string.Empty;
        public string relation = string.Empty;
    }

    public class WXGroupInfo
    {
        public string memberNum = string.Empty;
        public List<string> _openIdList = new List<string>();
    }

    public class GroupRet
    {
        public int flag;
        public int errorCode;
        public string desc = string.Empty;
        public QQGroupInfo mQQGroupInfo = new QQGroupInfo();
        public WXGroupInfo _mWXGroupInfo = new WXGroupInfo();

        public WXGroupInfo mWXGroupInfo
        {
            get { return _mWXGroupInfo; }
        }

        public override string ToString()
        {
            return string.Format("GroupRet flag={0} errorCode={1} desc={2} groupName={3} groupOpenid={4} unionid={5} relation={6} memberNum={7}",
                flag, errorCode, desc, mQQGroupInfo.groupName, mQQGroupInfo.groupOpenid, mQQGroupInfo.unionid, mQQGroupInfo.relation, _mWXGroupInfo.memberNum);
        }
    }

    public delegate void CreateWXGroupDelegate(GroupRet ret);

    public delegate void JoinWXGroupDelegate(GroupRet ret);

    public delegate void OnCreateGroupV2Delegate(GroupRet ret);

    public delegate void OnUnbindGroupV2Delegate(GroupRet ret);

    public delegate void OnJoinGroupV2Delegate(GroupRet ret);

    public delegate void QueryGroupDelegate(GroupRet ret);
}
