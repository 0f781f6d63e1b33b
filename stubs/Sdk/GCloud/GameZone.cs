// Stand-in for the GCloud GameZone SDK (GCloud.GameZone): the open callback, the command numbers of the
// messages the Java side posts back, and the login platform an account is shown with. (IGameZone takes the
// info classes of src/GCloud/GameZone/GameZoneAPI.cs, so it stands beside them in src/.)
namespace GCloud.GameZone
{
    public delegate void OpenHandler(bool isOpen);

    public enum MessageCMD
    {
        OpenGameZone
    }

    // No line of the game names a platform; the value only travels to the Java side as a number.
    public enum LoginPlatform
    {
    }
}
