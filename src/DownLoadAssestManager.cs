/*
 * Downloads asset bundles from a CDN one at a time and hands each loaded bundle to the callers
 * that asked for it. RequestAsset answers from the mAssetsDic cache, joins a request already
 * queued or running, or appends a new CDNDownLoadData to mWaitForLoadList. Update takes the front
 * entry when mDownLoadOk and mChangeNet allow and starts DownLoadAsset. That coroutine saves the
 * bytes to persistent storage, loads the bundle from that copy, caches it and notifies the entry's
 * onHandle and the callbacks gathered in mDictActions. Each exit from DownLoadAsset sets
 * mDownLoadOk back to true, which lets the next entry start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Mellalia.Contract;
using AldaRix.GameEngine;
using Mellalia.Xml;
using Server;
using Server.Data;
using UnityEngine.Experimental.Networking;

public class DownLoadAssestManager : MonoBehaviour
{
	/// <summary>
	/// 流包名
	/// </summary>
    private const string mStremAssestInfoName = "InitPackage.xml";
    /// <summary>
    /// 最大的下载文件的大小
    /// </summary>
    private static readonly int mMaxFilesSize = 1024 * 10000;
    /// <summary>
    /// 记录最大的同事下载数量
    /// </summary>
    private static readonly int mMAXDownloadCount = 8;
    /// <summary>
    /// 实例
    /// </summary>
    public static DownLoadAssestManager Instance;
    /// <summary>
    /// CDN资源的根路径
    /// </summary>
    private string mCDNPath = string.Empty;
    /// <summary>
    /// 当前文件总和大小
    /// </summary>
    private int mCurrentFilesSize = 0;
    /// <summary>
    /// 当前的下载数量
    /// </summary>
    private int mCurrentDownloadCount = 0;
    /// <summary>
    /// 所有OutFile资源包名记录
    /// </summary>
    private List<string> mStremAssestFiles = new List<string>();
    /// <summary>
    /// 正在载入的列表
    /// </summary>
    private List<DownLoadFile> mDownLoadList = new List<DownLoadFile>();
    /// <summary>
    /// 记录已经下载好得列表
    /// </summary>
    private List<FileData> mHaveDownLoadList = new List<FileData>();
    /// <summary>
    /// 记录重的下载数据
    /// </summary>
    public List<CDNDownLoadData> mWaitForLoadList = new List<CDNDownLoadData>();
    /// <summary>
    /// 判断下载是否完成
    /// </summary>
    public bool mDownLoadOk = true;
    /// <summary>
    /// 当前网络状态
    /// </summary>
    private NetworkReachability mCurrentNetState;
    /// <summary>
    /// 需要下载的资源
    /// </summary>
    private long mNeedDLSize = 0;
    /// <summary>
    /// 检查网络是否改变过一次
    /// </summary>
    private bool mCheckNetworkOnce = false;
    /// <summary>
    /// Gate checked with mDownLoadOk in Update; WIFIUITimer_Tick sets it false on leaving
    /// local-network reachability, and only the dialog's continue choice sets it true again.
    /// </summary>
    private bool mChangeNet = true;
    /// <summary>
    /// Counts offline prompts; Update resets it to 0 when it finds the network reachable.
    /// </summary>
    private int mConnectMaxTimes = 0;
	/// <summary>
	/// 当前下载数据
	/// </summary>
	private CDNDownLoadData mCurrentDownLoadData = null;
	/// <summary>
	/// Key bundleId
	/// </summary>
	private Dictionary<string, CDNAssetBundle> mAssetsDic = new Dictionary<string, CDNAssetBundle> ();
    /// <summary>
    /// Callbacks waiting on a bundle id, used for image/audio requests and for repeat requests of a
    /// pending id; DownLoadAsset runs and removes the id's list on failure and on success.
    /// </summary>
    private Dictionary<string, List<Action<string, CDNAssetBundle>>> mDictActions = new Dictionary<string, List<Action<string, CDNAssetBundle>>>();
    private Dictionary<string, List<WaitForCDNAsset>> mDictImgsWaitForCDNAsset = new Dictionary<string, List<WaitForCDNAsset>>();


    void Awake()
    {
        Instance = this;
        // Bundle ids are appended to this root directly in DownLoadAsset, so it has to end with a
        // path separator.
        mCDNPath = LogicResDownload.ReadXmlConfigStr(LogicResDownload.NetVersionXML, string.Empty, "URL");
        MUDebug.Log("mCDNPath", mCDNPath);

        mDownLoadOk = true;
    }

    void Update()
    {

        // IsEditorClose returns a constant true, so this guard does not stop the update.
        if (!IsEditorClose())
        {
            return;
        }

        if (mWaitForLoadList.Count == 0)
        {
            return;
        }

        if (mCheckNetworkOnce)
        {
            StartWIFIUITimer();
            mCheckNetworkOnce = false;
        }

        // mDownLoadOk is false while a coroutine runs, so at most one download is in flight;
        // mChangeNet holds the queue while the Wi-Fi dialog is pending or was declined.
        if (mDownLoadOk && mChangeNet)
        {
            // Offline: mDownLoadOk stays false until the dialog is dismissed, so nothing is
            // dequeued meanwhile. The counter rises before the dialog and is checked in its
            // callback: confirmations 1 to 3 resume, the fourth (4 > 3) resets it and quits.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                mDownLoadOk = false;
                SaveFiles();
                mConnectMaxTimes++;
                DalbeNo.MessageBox("勇士,您的网络已断开连接,请检查您的网络是否正常", delegate (GameObject s)
                {
                    mDownLoadOk = true;
                    if (mConnectMaxTimes > 3)
                    {
                        mConnectMaxTimes = 0;
                        Application.Quit();
                    }
                });
                return;
            }
            else
            {
                mConnectMaxTimes = 0;
            }

            // Claimed before dequeueing so later frames do not start a second coroutine while this
            // one runs.
            mDownLoadOk = false;

            if(mWaitForLoadList.Count > 0)
            {
                // First in, first out; the entry is removed now and is not put back if its
                // download fails.
                mCurrentDownLoadData = mWaitForLoadList[0];
                mWaitForLoadList.RemoveAt(0);
            }
            else
            {
                SaveFiles();
                mDownLoadOk = false;
                return;
            }
            //开始下载
            StartCoroutine(DownLoadAsset());
        }

    }

	/// <summary>
	/// Works on mCurrentDownLoadData, which Update set just before starting it.
	/// </summary>
	private IEnumerator DownLoadAsset()
	{
		if (mCurrentDownLoadData == null) 
		{
			mDownLoadOk = true;
            yield break;
		}

		// For root "R/" and id "UI/main" this gives "R/UI/main?v=" followed by Context.ResVersion.
		var assPath = mCDNPath + mCurrentDownLoadData.assetbundleid + "?v=" + AldaRix.GameEngine.Logic.Context.ResVersion;
        MUDebug.Log("assPath", assPath, "mCDNPath", mCDNPath);
		mCurrentDownLoadData.downWWW = UnityWebRequest.Get(assPath);
		yield return mCurrentDownLoadData.downWWW.Send();

        try
        {

            // A transport error and a status of 400 or more are handled alike: every waiter gets
            // the error text and an empty CDNAssetBundle(null, null), and the id's callback list
            // is dropped. Nothing is cached on this path.
            if (mCurrentDownLoadData.downWWW.isError || mCurrentDownLoadData.downWWW.responseCode >= 400)
            {
                MUDebug.LogError(mCurrentDownLoadData.downWWW.error + " | " + mCDNPath + mCurrentDownLoadData.assetbundleid + "|" + mCurrentDownLoadData.downWWW.responseCode);

                if ( mCurrentDownLoadData.onHandle != null )
                {
                    mCurrentDownLoadData.onHandle(mCurrentDownLoadData.downWWW.error, new CDNAssetBundle(null, null));
                }

                if (mDictActions != null && mDictActions.Count > 0)
                {
                    List<Action<string, CDNAssetBundle>> listActions = null;
                    if (mDictActions.TryGetValue(mCurrentDownLoadData.assetbundleid, out listActions))
                    {
                        for (int i = 0; i < listActions.Count; ++i)
                        {
                            listActions[i](mCurrentDownLoadData.downWWW.error, new CDNAssetBundle(null, null));
                        }
                        mDictActions.Remove(mCurrentDownLoadData.assetbundleid);
                    }
                }
                mDownLoadOk = true;
                yield break;
            }
            else if (mCurrentDownLoadData.downWWW.isDone)
            {
                // The bundle is loaded from the file just written, so the cached bundle comes from
                // the disk copy.
                AldaRix.GameEngine.Logic.Global.SaveBytesToFile(AldaRix.GameEngine.Logic.PathUtils.GetPersistentPath(mCurrentDownLoadData.assetbundleid), mCurrentDownLoadData.downWWW.downloadHandler.data);

                var cdnAssetbundle = new CDNAssetBundle(AssetBundle.LoadFromFile(AldaRix.GameEngine.Logic.PathUtils.GetPersistentPath(mCurrentDownLoadData.assetbundleid)), mCurrentDownLoadData.downWWW);
                // The id must not already be in mAssetsDic: Add throws on a duplicate key, which
                // lands in the catch below before any callback runs.
                mAssetsDic.Add(mCurrentDownLoadData.assetbundleid, cdnAssetbundle);

                if ( mCurrentDownLoadData.onHandle !=null )
                {
                    mCurrentDownLoadData.onHandle(mCurrentDownLoadData.downWWW.error, cdnAssetbundle);
                }

                if (mDictActions != null && mDictActions.Count > 0)
                {
                    List<Action<string, CDNAssetBundle>> listActions = null;
                    if (mDictActions.TryGetValue(mCurrentDownLoadData.assetbundleid, out listActions))
                    {
                        for (int i = 0; i < listActions.Count; ++i)
                        {
                            listActions[i](mCurrentDownLoadData.downWWW.error, cdnAssetbundle);
                        }
                        mDictActions.Remove(mCurrentDownLoadData.assetbundleid);
                    }
                }
            }

            SaveFiles();
            mDownLoadOk = true;
        }
        catch(Exception ex)
        {
            // The exception is logged and the slot released so the queue keeps moving.
            MUDebug.LogError(ex);
            mDownLoadOk = true;
        }


    }


    private bool IsEditorClose()
    {
		bool isEditor = true;
        return isEditor;
    }

    /// <summary>
    /// WIFIUITimer_Tick runs at once and then every second; it is found by name here and in
    /// StopWIFITimer, so renaming it breaks both.
    /// </summary>
    private void StartWIFIUITimer()
    {
        InvokeRepeating("WIFIUITimer_Tick", 0f, 1.0f);
    }

    private void StopWIFITimer()
    {
        CancelInvoke("WIFIUITimer_Tick");
    }

    /// <summary>
    /// Compares the previous sample with the current one to catch a move from local-network
    /// reachability to anything else. mCurrentNetState starts as NotReachable, the enum default, so
    /// the first tick only records the state.
    /// </summary>
    private void WIFIUITimer_Tick()
    {
        if (mCurrentNetState == NetworkReachability.ReachableViaLocalAreaNetwork &&
            Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            mChangeNet = false;
            long localSize = 0;
            //需要的数据量
            float needDLSize = (float)(mNeedDLSize - localSize) / 1048576;
            if (needDLSize > 0)
            {
                string str = string.Format(AldaRix.GameEngine.Logic.Global.GetLang("您正处在非WIFI环境，进入游戏后会自动下载游戏需求资源({0}MB)。是否继续进行游戏？"), needDLSize.ToString("0.0"));
                DalbeNo.MessageBox(str, delegate (GameObject s)
                {
                    MUDebug.Log("继续");
                    mChangeNet = true;
                }, delegate (GameObject o)
                {
                    MUDebug.Log("取消");
                    mChangeNet = false;
                    Application.Quit();
                }, "继续游戏", "退出游戏");
            }
        }
        mCurrentNetState = Application.internetReachability;
    }

    /// <summary>
    /// Each pending DownLoadFile is written to its persistent path; after a successful save one
    /// reference on the cached bundle with that path is released, and at zero references it leaves
    /// mAssetsDic, so the next RequestAsset downloads it again. The list is cleared even when saves
    /// fail.
    /// </summary>
    public void SaveFiles()
    {
        if (mDownLoadList != null && mDownLoadList.Count > 0)
        {
            //保存文件
            bool isSaveOk = false;
            for (int i = 0; i < mDownLoadList.Count; i++)
            {
                isSaveOk = LogicResDownload.SaveBytesToFile(AldaRix.GameEngine.Logic.PathUtils.GetPersistentPath(mDownLoadList[i].path), mDownLoadList[i].fileBytes);
                if (!isSaveOk)
                {
                    MUDebug.LogError("this file save fail : " + AldaRix.GameEngine.Logic.PathUtils.GetPersistentPath(mDownLoadList[i].path));
                }
                else
                {

					CDNAssetBundle mABuddle = null;
					if ( mAssetsDic.TryGetValue( mDownLoadList[i].path, out mABuddle ) )
					{
						mABuddle.Release ();
						if ( mABuddle.RefCount == 0 )
						{
							mAssetsDic.Remove( mDownLoadList[i].path );
						}
					}
                }
                MUDebug.Log("保存下载好的资源:" + mDownLoadList[i].path);
            }
            mDownLoadList.Clear();
        }

        mCurrentFilesSize = 0;
        mCurrentDownloadCount = 0;
    }



    //下载基本数据
    public IEnumerator InitPackageFile()
    {
        // Must run as a coroutine. Fills mStremAssestFiles from the File Name attributes of
        // InitPackage.xml; until it finishes IsContainsInStremAssest returns false, and on any
        // error the list is left unchanged.
        string url = AldaRix.GameEngine.Logic.PathUtils.SteamingAssetsPath_DontUseThis(mStremAssestInfoName);
        MUDebug.Log("下载initpackage1",url);
        WWW www = new WWW(url);
        yield return www;
        try
        {
        
            if (string.IsNullOrEmpty(www.error))
            {
                if (string.IsNullOrEmpty(www.text))
                {
                    MUDebug.LogError("读取 InitPackage.xml文件为空");
                    yield break;
                }
                XElement xe = XElement.Parse(www.text);
                if (xe == null)
                {
                    MUDebug.LogError("读取 InitPackage.xml失败");
                    yield break;
                }
                List<XElement> xelist = AldaRix.GameEngine.Logic.XmlManager.GetXElementList(xe, "File");
                if (xelist == null)
                {
                    MUDebug.LogError("读取 InitPackage.xml失败");
                    yield break;
                }
                string name = string.Empty;
                long size = 0;
                for (int i = 0; i < xelist.Count; i++)
                {
                    name = AldaRix.GameEngine.Logic.XmlManager.GetXElementAttributeStr(xelist[i], "Name");
                    size = AldaRix.GameEngine.Logic.XmlManager.GetXElementAttributeLong(xelist[i], "Size");
                    // The list is never cleared here, so a repeat call only adds names not seen
                    // before.
                    if (mStremAssestFiles.Contains(name))
                    {
                        continue;
                    }
                    mStremAssestFiles.Add(name);
                }
                MUDebug.Log("InitPackage加载完毕", mStremAssestFiles.Count);
            }
            else
            {
                MUDebug.LogError(www.error);
            }
            www = null;
        }
        catch (Exception ex)
        {
            MUDebug.LogException(ex);
        }
    }

    /// <summary>
    /// 请求下载AssetBundle
    /// </summary>
	public UnityWebRequest RequestAsset( string bundleID, Action<string, CDNAssetBundle> onComplete )
    {

        MUDebug.Log("请求下载资源:" + bundleID);

        CDNAssetBundle mABuddle = null;
		// A cached bundle with references left goes to onComplete synchronously and its stored
		// request is returned; one with zero references is dropped and fetched again.
		if ( mAssetsDic.TryGetValue( bundleID, out mABuddle ) )
		{
			if ( mABuddle.RefCount > 0 )
			{
				if ( onComplete != null )
				{
					onComplete(null, mABuddle );
				}

                if (mABuddle != null)
                    return mABuddle.mwww;
                else
                    return null;
			}
			else
			{
				mAssetsDic.Remove( bundleID );
			}
		}

        bool isCotain = false;
        CDNDownLoadData tmpData = null;
        for (int i = 0; i < mWaitForLoadList.Count; i++)
        {
            if(mWaitForLoadList[i].assetbundleid == bundleID)
            {
                isCotain = true;
                tmpData = mWaitForLoadList[i];
            }
        }

        // The running entry counts only while its request is absent or unfinished; once done, its
        // outcome is already cached or reported.
        if(mCurrentDownLoadData != null && (mCurrentDownLoadData.downWWW == null || !mCurrentDownLoadData.downWWW.isDone))
        {
            if(mCurrentDownLoadData.assetbundleid == bundleID)
            {
                isCotain = true;
                tmpData = mCurrentDownLoadData;
            }
        }

        if (isCotain == false)
        {
            // Image and audio entries get no onHandle; their callback, like each callback of a
            // joined request, goes into mDictActions below.
            tmpData = new CDNDownLoadData(bundleID, IsImgOrAudio(bundleID) ? null : onComplete);
			mWaitForLoadList.Add(tmpData);
        }

        // For image and audio bundles, and for later requests of a bundle already pending, the
        // requester's callback is collected by id, so all waiters are notified when the download ends.
        if (onComplete != null && (isCotain || IsImgOrAudio(bundleID)))
        {
            List<Action<string, CDNAssetBundle>> tmpList = null;
            if (mDictActions.TryGetValue(bundleID, out tmpList))
            {
                tmpList.Add(onComplete);
            }
            else
            {
                tmpList = new List<Action<string, CDNAssetBundle>>();
                tmpList.Add(onComplete);
                mDictActions.Add(bundleID, tmpList);
            }
        }

		// Null for an entry still queued, since DownLoadAsset creates the request only when the
		// entry starts.
		return tmpData.downWWW;
    }

    public bool IsImgOrAudio(string name)
    {
        // Case-sensitive prefix test: "Music/bgm" is true, "music/bgm" and "UI/Music/x" are false.
        return name.StartsWith("NewImages/") || name.StartsWith("Music/");
    }

    /// <summary>
    /// The entry being downloaded has already left mWaitForLoadList, so its id gives false.
    /// </summary>
    public bool IsNeedDownloadMapAsset(string bundleId)
    {
        if (mWaitForLoadList.Count > 0)
        {
            for (int i = 0; i < mWaitForLoadList.Count; i++)
            {
                if (mWaitForLoadList[i].assetbundleid == bundleId)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool IsContainsInStremAssest(string bundleID)
    {
        for (int i = 0; i < mStremAssestFiles.Count; i++)
        {
            if (mStremAssestFiles[i] == bundleID)
            {
                return true;
            }
        }

        return false;
    }

}
