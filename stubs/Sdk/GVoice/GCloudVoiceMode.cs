// Stand-in for the GCloud voice SDK (gcloud_voice): the modes a voice engine can be switched to.
namespace gcloud_voice
{
    public enum GCloudVoiceMode
    {
        RealTime,
        Messages
    }
}
