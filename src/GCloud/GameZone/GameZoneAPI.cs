using UnityEngine;

namespace GCloud.GameZone
{
	/// <summary>
	/// Sent field by field to the native setUserInfo, with zoneID placed before zoneName.
	/// </summary>
	public class UserInfo

	{
		/// <summary>
		/// 角色名称
		/// </summary>
		public string userName;

		/// <summary>
		/// 大区名称
		/// </summary>
		public string zoneName;

		/// <summary>
		/// 大区id
		/// </summary>
		public int zoneID;

		/// <summary>
		/// 头像的url
		/// </summary>
		public string userHeadUrl;

		/// <summary>
		/// 游戏角色的等级
		/// </summary>
		public int gameLevel;

		/// <summary>
		/// 工会名称
		/// </summary>
		public string groupName;
	}

	public class AccountInfo
	{
		/// <summary>
		/// Passed to the native side as its int value.
		/// </summary>
		public LoginPlatform platform;
		public string userID;
		public string accessToken;
	}

	public class InitInfo
	{
		public string gameID;
		public string gameKey;
	}
}
