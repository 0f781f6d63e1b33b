// Stand-in for the GCloud video SDK (gcloud_video): the result codes of its engine calls. The game's own
// GVideoEngine (src/gcloud_video) does the calls without the native player and answers success.
namespace gcloud_video
{
    public enum GVideoErrno
    {
        GVIDEO_SUCC
    }
}
