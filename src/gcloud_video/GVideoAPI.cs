/*
 * Declares the video engine contract as an abstract MonoBehaviour. It covers init, polling, live
 * URL, start and stop, on-screen frame, rendering and report data, mostly returning GVideoErrno
 * codes. GVideo.GetEngine hands out the GVideoEngine singleton through it.
 */
using System;

namespace gcloud_video
{
	//视频引擎抽象接口
	public abstract class IGVideo : UnityEngine.MonoBehaviour
	{
		public abstract GVideoErrno Init();

		public abstract GVideoErrno Deinit();

		public abstract void Poll();

		public abstract GVideoErrno SetLiveURL(string URL);

		public abstract GVideoErrno StartLive();

		public abstract GVideoErrno StopLive();

		public abstract GVideoErrno SetLiveFrame(float x, float y, float width, float height);

		public abstract GVideoErrno Render();

		public abstract GVideoErrno SetReportInfo(string appid, string roomid, string anchorqq, string uin, string roomname);

		public abstract IntPtr GetExtensionPluginContext();
	}

	//API 接口类
	public class GVideo 
	{
        /// <summary>
        /// Returns null once GVideoEngine has seen OnDestroy.
        /// </summary>
        public static IGVideo GetEngine()
        {
            return GVideoEngine.Instance;
        }
	}
}
