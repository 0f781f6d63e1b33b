/*
 * Verifies a platform login session over HTTP and records the account data the server returns.
 * GetPlatformUID resets the uid and signs the session with a timestamp and an MD5 hash. It posts
 * this as JSON to the platform verify URL with a 10-second timeout. GetPlatformUIDCallback
 * deserializes the reply into ServerVerifySIDData and copies its fields into Global.RootParams. It
 * applies platform-specific parsing of the account name and finally passes the resulting username
 * to PlatSDKMgr.PlatVerifyResult.
 */
using System.Collections;
using System.Text;
using UnityEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using AldaRix.UIEngine;
using AldaRix.JavaPlugins;

public class PlatformAccountVerify
{
	
	private static int _requestCount = 0;

	private static string _lastSession = string.Empty;

	public static string access_token = string.Empty;

	public static void GetPlatformUID(string strSession){
		// The uid is reset before the empty check, so an empty session leaves it at "-1" and sends
		// no request.
		Global.RootParams ["uid"] = "-1";

		if(string.IsNullOrEmpty(strSession)){
			return;
		}

		var hashParams = MUJson.jsonDecode(strSession) as Hashtable;

		hashParams["strPlatName"] = PlatSDKMgr.PlatName;
		hashParams["strAppId"] = PlatSDKMgr.TMGameId;

		MUDebug.Log("GetPlatformUID   PlatSDKMgr._game_account_no的值:" + PlatSDKMgr._game_account_no);

		string strPostData = MUJson.jsonEncode(hashParams).ToString();
		Super.ShowNetWaiting(TMLocalization.Get("STR_ZHENGZAIJINXINGZHANGHAO2196"),false);

		byte[] postByteArray = null;


		string url = PlatSDKMgr.GetPlatVerifyURL();

		MUDebug.Log(string.Format("Login verify url:{0} ",url));

		MUDebug.Log("以json数据方式给平台服务器发送数据");

		var temp = new System.Collections.Hashtable();

		temp["strSID"] = strSession; 
		temp["lTime"] = Global.GetTimeStamp();
		// The hash input is the key, then the session, then the timestamp as text, concatenated in
		// that order.
		temp["strMD5"] = Server.Tools.MD5Helper.get_md5_string(Consts.HTTP_MD5_KEY + strSession + temp["lTime"]);

		MUDebug.Log("lTime的值:" + temp["lTime"]);
		MUDebug.Log("strMD5的值:" + temp["strMD5"]);

		postByteArray = Encoding.UTF8.GetBytes(MUJson.jsonEncode(temp));

		HttpRequestManager.Instance.HttpPost(url , null , postByteArray , GetPlatformUIDCallback, 10f);
	}

	public static void GetPlatformUIDCallback(WWW w){
		Server.Data.ServerVerifySIDData p = null;
		// These defaults are what PlatVerifyResult receives when the request fails or returns no
		// usable data.
		string username = "-999";
		string pwd = "-1";
		MUDebug.Log("GetPlatformUIDCallback:AAAAA"+(w != null ? w.url : string.Empty));
		if (w != null && string.IsNullOrEmpty(w.error))
		{
			MUDebug.Log("GetPlatformUIDCallback:BBBBB",w.bytes);
			var returnBytes = w.bytes;
			if (returnBytes != null && returnBytes.Length > 0)
			{
				p = Server.Tools.DataHelper.BytesToObject<Server.Data.ServerVerifySIDData>(returnBytes, 0, returnBytes.Length);

				if(p != null){

					username = p.strPlatformUserID;

					Global.RootParams ["uid"] = p.strPlatformUserID;
					Global.RootParams ["n"] =  p.strPlatformUserID;

					Global.RootParams ["t"] = string.Empty+p.lTime;

					Global.RootParams ["cm"] = p.strCM;

					Global.RootParams ["token"] = p.strToken;

					Global.CustomServiceQQ = p.QQ;

					// For some platforms this value holds '|'-separated parts: HERO and HEROIOS
					// take part 1 as the access token, and OurpalmDNY reads part 1 as the login
					// way and part 2 as a code compared with fixed strings.
					pwd = p.strAccountName;

					if (PlatSDKMgr.PlatName.Equals ("HERO") || PlatSDKMgr.PlatName.Equals ("HEROIOS")) {
						access_token = pwd.Split('|')[1];
					}

					if( PlatSDKMgr.PlatName.Equals ("OurpalmDNY")){
						var loginWay = pwd.Split ('|') [1];   
						var snsRealName = pwd.Split ('|') [2];

						if(snsRealName.Equals("0231")){
							PlatSDKMgr.isFacebookLogin = true;
						}else{
							PlatSDKMgr.isFacebookLogin = false;
						}

						if(snsRealName.Equals("0330")){
							PlatSDKMgr.isGoogleLogin = true;
						}else{
							PlatSDKMgr.isGoogleLogin = false;
						}

						// Login ways "0", "1" and "2" call AccountRegister before AccountLogin;
						// other values only log in.
						if (loginWay.Equals ("0") || loginWay.Equals ("1") || loginWay.Equals ("2")) {
							PlatSDKMgr.AccountRegister();
						}
						PlatSDKMgr.AccountLogin();

						PlatSDKMgr.GetEnableInterface ();
					}


					// The login UI is notified only when the platform user id is longer than four
					// characters.
					if(username.Length>4){
						LoginLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LoginUI) as LoginLogic;
						logic.GetDataForCallBack();
							
						if (Context.IsHaiwai) {
							QMQJJava.TmskReport (5, PlatSDKMgr._uid);
						}
					}
				}

			}else{
				MUDebug.Log(string.Format("returnBytes is null {0}" , w.error));
			}

			
		}else if(w != null){
			MUDebug.Log ("账号验证 网络连接错误 error="+w.error);
		}
		
		// Runs on every path, including a network error or a null response, so the SDK always gets
		// a result, possibly the "-999" default.
		PlatSDKMgr.PlatVerifyResult (username);
	}
}
