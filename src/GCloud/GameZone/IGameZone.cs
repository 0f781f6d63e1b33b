namespace GCloud.GameZone
{
	/// <summary>
	/// The GameZone SDK's entry, implemented by GameZoneImpl (the Android bridge).
	/// </summary>
	public interface IGameZone
	{
		void Initialize(InitInfo initInfo);

		void SetUserInfo(UserInfo userInfo);

		void Show(AccountInfo accountInfo);

		void Show(AccountInfo accountInfo, string openID);

		void SetOpenDelegate(OpenHandler handler);
	}
}
