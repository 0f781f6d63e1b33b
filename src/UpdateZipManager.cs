/*
 * Checks a CDN for update zip packages, downloads them into a temp folder, unpacks them into the
 * persistent data folder and reports state and progress to registered listeners. A check thread
 * fetches ZIPIndex.xml and keeps only the entries whose ".bak" marker is absent, filling the
 * pending list, the totals and the check state. A download thread then loads two CRC indexes,
 * fetches each pending zip with range resume, unpacks only the entries whose CRCs match in both
 * indexes, and writes the marker. Both threads share the counters and the state under m_lock and
 * reach listeners only through the action queue that Update drains on the main thread.
 * StartCheckZipUpdateState must fill the totals before StatrDownLoadZips does anything.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Threading;
using System.Text;

using Mellalia.Xml;
using AldaRix.GameEngine.Logic;



/// <summary>
/// 从CDN上下载所有的更新文件
/// </summary>
public class UpdateZipManager : MonoBehaviour
{
    /// <summary>
    /// Listeners notified on the main thread by the Handel methods; AddIZipUpdateHander keeps the
    /// list free of duplicates.
    /// </summary>
    public List<IZipManagerEvent> IZipUpdateDelegates = new List<IZipManagerEvent>();

	/// <summary>
	/// The arguments are host URL, file name and version string; no separator is inserted, so the
	/// host URL must end with a slash.
	/// </summary>
	public const string PRE_HTTP_URL = "{0}ZIP/{1}?v={2}";					//zip://CDN/ZIP/精灵缩放UI_动态池.zip?v=734
	/// <summary>
	/// Same pattern without the ZIP/ folder; LoadCDNFilesIndex uses it for index.xml at the host
	/// root.
	/// </summary>
	public const string PRE_HTTP_INDEX_URL = "{0}{1}?v={2}";				
	public const string DOWNLOAD_LOCAL_PATH = "{0}/UI/{1}";						//.../MUS/UI/精灵缩放UI_动态池.zip
	/// <summary>
	/// Holds the partly or fully downloaded zips and their ".bak" markers; with an empty name it
	/// yields the base folder that IsInsideTempFolder compares against.
	/// </summary>
	public const string DOWNLOAD_TEMP_PATH = "{0}/temp/{1}";					//.../download/temp/精灵缩放UI_动态池.zip
	public const bool IsForceOverWrite = false;									//是否强制覆盖本地文件
	
	/// <summary>
	/// Both worker loops test this flag between passes; clearing it ends a loop after its current
	/// pass rather than interrupting it.
	/// </summary>
	private bool m_isRun = true;
	
	private Thread mMainDownloadThread;		//检查更新线程
	private string m_persistentDataPath;
	/// <summary>
	/// One 1 MiB read buffer used by both GetURLBytes and DownloadZipAsset.
	/// </summary>
	private byte[] mBuff = new byte[1024 * 1024];
	private object m_lock = new object ();
	private CkeckZipUpdateState m_CkeckZipUpdateState;

	/// <summary>
	/// Filled from any thread under its own lock; DoQueueMainActions moves it into _currentActions,
	/// so callbacks run outside the lock and may queue further actions.
	/// </summary>
	private List<Action> _actions = new List<Action>();
	private List<Action> _currentActions = new List<Action>();


	/// <summary>
	/// Rebuilt by the check thread; the download thread copies its names in order, and OnZipResult
	/// indexes it with m_downIndex, so the two orders must stay aligned.
	/// </summary>
	private static List<UpdateIndexVo> m_needToUpdateZIPFileList = new List<UpdateIndexVo>();				//需要更新的ZIPIndex.xml
	/// <summary>
	/// Zip name to CRC from ZIPFilesIndex.xml; loaded only while empty, then kept across runs
	/// because it is static.
	/// </summary>
	private static Dictionary<string, string> m_needToUpdateZIPFileDic = new Dictionary<string, string>();	//需要更新的所有文件的列表，带CRC校验码
	/// <summary>
	/// File name to CRC from index.xml or LogicResDownload.NetIndexXML; compared with the map above
	/// by IsUnZipFile.
	/// </summary>
	private static Dictionary<string, string> m_needCDNFileIndexDic = new Dictionary<string, string>();	//需要更新的所有文件的列表，带CRC校验码
	private int m_totalFileCount = 0;		//服务器的 菜文件数量
	private int m_downloadedFileCount = 0;			//已经下载的文件数量
	private long m_totalFileSize = 0;		//服务器的 总文件大小
	private long m_downloadedFileSize = 0;	//已经下载的文件总大小
	private long m_currentFileSize = 0;		//当前文件的总大小
	private long m_currentFileDownloadSize = 0;		//当前文件已下载字节数
	private int m_failedNum = 0;					//当前文件的下载失败次数
	private bool m_autoDownload = false;
	
	public static string hostUrl = string.Empty;
	private static string versionString = string.Empty;

	private static UpdateZipManager m_instance;
	/// <summary>
	/// Creates the hidden host GameObject on first access, so the first access must come from the
	/// main thread; until then QueueOnMainThread drops every action.
	/// </summary>
	public static UpdateZipManager Instance
	{
		get
		{
			if (m_instance == null)
			{
				GameObject go = new GameObject("UpdateZipManager");
				m_instance = go.AddComponent<UpdateZipManager>();
				go.layer = LayerMask.NameToLayer("MUUI");
				GameObject.DontDestroyOnLoad(go);
			}
			return m_instance;
		}
	}

	/// <summary>
	/// 将byte[] 写入本地文件
	/// </summary>
	/// <param name="path"></param>
	/// <param name="bytes"></param>
	/// <returns></returns>
	public static bool SaveBytesToFile(string path, byte[] bytes)
	{
		try
		{
			if (File.Exists(path))
			{
				File.Delete(path);
			}
			
			// Only forward slashes are searched, so a path with backslashes alone gets no folder
			// created here.
			int lastIdex = path.LastIndexOf('/');
			if (lastIdex != -1)
			{
				Directory.CreateDirectory(path.Substring(0, lastIdex));
			}
			
			using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
			{
				fs.Write(bytes, 0, bytes.Length);
				fs.Flush();
				fs.Close();
				fs.Dispose();
			}
			
			return true;
		}
		catch (Exception e)
		{
			MUDebug.LogException(e);
		}
		
		return false;
	}

	/// <summary>
	/// 把回调放入主线程队列
	/// </summary>
	public static void QueueOnMainThread(Action action)
	{
		if (m_instance == null)
		{
			return;
		}

		lock (m_instance._actions)
		{
			m_instance._actions.Add(action);
		}
	}

	/// <summary>
	/// 在主线程执行队列中的回调
	/// </summary>
	private void DoQueueMainActions()
	{
		// The swap under the lock is kept short so worker threads are not held up while callbacks
		// run.
		lock (_actions)
		{
			if (_actions.Count > 0)
			{
				_currentActions.AddRange(_actions);
				_actions.Clear();
			}
		}

		if (_currentActions.Count > 0)
		{
			for (int i = 0; i < _currentActions.Count; i++)
			{
				// Each action has its own try, so one failing callback does not stop the rest of
				// the batch.
				try
				{
					_currentActions[i]();
				}
				catch (Exception ex)
				{
					MUDebug.LogException(ex);
				}
			}

			_currentActions.Clear();
		}
	}
	
	private static bool ValidateServerCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
	{
		// Accepts a certificate only when there are no policy errors; Awake installs this
		// process-wide on ServicePointManager, so it governs every HttpWebRequest here.
		return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
	}

	void Awake()
	{
		m_persistentDataPath = PathUtils.PersistentDataPath;
		ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;
	}

	void Update()
	{
		DoQueueMainActions();
	}

	void OnDestroy()
	{
		this.Close();
	}
	
	void OnApplicationQuit()
	{
		this.Close();
	}
	
	public void Close()
	{
		// Only clears the flag and the reference; the thread ends on its own at its next flag
		// check.
		if (mMainDownloadThread != null)
		{
			m_isRun = false;
			mMainDownloadThread = null;
		}
	}

	public long GetTotalSize()
	{
		return m_totalFileSize;
	}

	public CkeckZipUpdateState GetCheckZipUpdateState()
	{
		return m_CkeckZipUpdateState;
	}


	public void AddIZipUpdateHander (IZipManagerEvent iZip){
		if(IZipUpdateDelegates.IndexOf(iZip) < 0){
			IZipUpdateDelegates.Add(iZip);
		}
	}

	public void RomoveZipUpdateHander(IZipManagerEvent iZip){
		if(IZipUpdateDelegates.IndexOf(iZip) > -1){
			IZipUpdateDelegates.Remove(iZip);
		}
	}

	/// <summary>
	/// 暂定检查或下载线程。可以用于切后台和程序退出
	/// </summary>
	public void PauseUpdate()
	{
		// The state change is queued before the flag is cleared, so listeners hear UpdatePause
		// even if a worker later queues another state.
		lock(m_lock)
		{
			m_CkeckZipUpdateState = CkeckZipUpdateState.UpdatePause;
			DoMainThreadCheckState();
		}
		
		this.Close();
	}

	/// <summary>
	/// 开始检查更新文件，比对目标文件和现在的本地文件版本。（请求服务器）
	/// </summary>
	public void StartCheckZipUpdateState(bool autoDownload = false)
	{
		m_autoDownload = autoDownload;
		// Both early exits report NotNeepUpdate through the queue without starting a thread.
		if (LogicResDownload.IsGameResFullPackage)
		{
			m_CkeckZipUpdateState = CkeckZipUpdateState.NotNeepUpdate;
			DoMainThreadCheckState();
			return;
		}
		int isZip = LogicResDownload.ReadXmlConfigInt(LogicResDownload.NetVersionXML, "Info", "isZip");
		if (isZip <= 0)
		{
			m_CkeckZipUpdateState = CkeckZipUpdateState.NotNeepUpdate;
			DoMainThreadCheckState();
			return;
		}

		MUDebug.Log("downloadzip3", isZip);

		if (mMainDownloadThread != null)
		{
			m_isRun = false;
		}
		m_isRun = true;
		mMainDownloadThread = new Thread(new ThreadStart(RunCheckZipUpdateStateThread));
		mMainDownloadThread.Start();
	}

	/// <summary>
	/// 开始下载所有的更新文件
	/// </summary>
	public void StatrDownLoadZips()
	{
		// versionString is assigned here and then used in every URL the download thread builds.
		versionString = Context.ResVersion.ToString();
		// A zero count means no check has found pending zips, so no thread starts.
		if (m_totalFileCount <= 0)
		{
			return;
		}
		m_persistentDataPath = PathUtils.PersistentDataPath;
		
		if (mMainDownloadThread != null)
		{
			m_isRun = false;
		}
		m_isRun = true;
		mMainDownloadThread = new Thread(new ThreadStart(RunDownloadThread));
		mMainDownloadThread.Start();
	}

	public static void Test()
	{
		hostUrl = "http://cdn.example/MUS/CDN_Resourse/Resource/Android/AndroidTestResource/";
		
		UpdateZipManager manager = Instance;
		manager.StartCheckZipUpdateState(false);
	}

	private void DoMainThreadCheckState()
	{
		QueueOnMainThread(HandelCheckState);
	}
	
	private void HandelCheckState()
	{
		MUDebug.Log(m_CkeckZipUpdateState);
		// Runs on the main thread; one try covers the whole loop, so an exception in one listener
		// skips the listeners after it.
		if (IZipUpdateDelegates != null && IZipUpdateDelegates.Count > 0)
		{
			lock (m_lock)
			{
				try
				{
					for (int i = 0; i < IZipUpdateDelegates.Count; i++)
					{
						IZipUpdateDelegates[i].OnCheckZipStateHander(m_CkeckZipUpdateState);
					}
				}
				catch (Exception ex )
				{
					
					MUDebug.LogException(ex);
				}
			}
		}
		// With autoDownload set, a successful check leads directly into the download phase.
		if(m_autoDownload &&m_CkeckZipUpdateState == CkeckZipUpdateState.NeepUpdate)
		{
			StatrDownLoadZips();
		}
	}
	
	private void DoMainThreadPrepareOK()
	{
		QueueOnMainThread(HandelPrepareOK);
	}
	
	private void HandelPrepareOK()
	{
		// Listeners receive the totals computed by the check thread for the pending zips only.
		MUDebug.Log("HandelPrepareOK  " + m_totalFileCount + "   " + m_totalFileSize);
		if (IZipUpdateDelegates != null)
		{
			try
			{
				for (int i = 0; i < IZipUpdateDelegates.Count; i++)
				{
					IZipUpdateDelegates[i].OnPrepareOkHander(m_totalFileCount, m_totalFileSize);
				}
			}
			catch (Exception ex )
			{
				
				MUDebug.LogException(ex);
			}
		}
	}
	
	private void DoMainThreadDownloadingProgress()
	{
		QueueOnMainThread(HandelDownloadingProgress);
	}
	
	private void HandelDownloadingProgress()
	{
		if (IZipUpdateDelegates != null && IZipUpdateDelegates.Count > 0)
		{
			try
			{
				for (int i = 0; i < IZipUpdateDelegates.Count; i++)
				{
					IZipUpdateDelegates[i].OnProgressDownloadZipHander(m_totalFileCount,m_downloadedFileCount,m_totalFileSize,m_downloadedFileSize,m_currentFileSize,m_currentFileDownloadSize);
				}
			}
			catch (Exception ex )
			{
				
				MUDebug.LogException(ex);
			}
		}
	}
	
	/// <summary>
	/// 检查更新线程。
	/// </summary>
	
	private void RunCheckZipUpdateStateThread()
	{
		// The finally clears m_isRun, so the body runs a single time whatever the outcome.
		while (m_isRun)
		{
			try
			{
				List<UpdateIndexVo> zipIndexList = LoadCDNZipIndex();

				// An empty index means the CDN lists nothing, which counts as no update rather
				// than an error.
				if (zipIndexList.Count == 0)
				{
					lock(m_lock)
					{
						m_CkeckZipUpdateState = CkeckZipUpdateState.NotNeepUpdate;
						DoMainThreadCheckState();
					}

					m_isRun = false;
				}
				else
				{
					lock(m_lock)
					{
						// Counters are reset so a repeated check reports fresh totals.
						m_downloadedFileCount = 0;
						m_downloadedFileSize = 0;
						m_totalFileCount = 0;
						m_totalFileSize = 0;
						m_needToUpdateZIPFileList.Clear();

						int total = zipIndexList.Count;

						for (int i = 0; i < total; i++)
						{
							string fileName = zipIndexList[i].FileName;
							//${temp}/精灵缩放UI_动态池.zip
							//UI/精灵缩放UI_动态池.zip.bak
							//这里的if判断自动跳过本地已下载的zip

							string outFile = string.Format(DOWNLOAD_TEMP_PATH, m_persistentDataPath, fileName);
							string backFile = outFile + ".bak";

							// Example: the index lists three zips and one already has a marker, so
							// two are kept and m_totalFileSize is the sum of those two FileSize
							// values.
							if (File.Exists (backFile)) {
								//如果已经存在一个版本号补丁，请跳过下载（转到别的状态）
								continue;
							}

							m_needToUpdateZIPFileList.Add(zipIndexList[i]);
							m_totalFileSize += zipIndexList[i].FileSize;
						}

						m_totalFileCount = m_needToUpdateZIPFileList.Count;

						if (m_totalFileCount == 0)
						{
							//找到更新文件。但是zip/temp有很多已经下载好的
							m_CkeckZipUpdateState = CkeckZipUpdateState.NotNeepUpdate;
						}
						else
						{
							//找到更新文件
							
							m_CkeckZipUpdateState = CkeckZipUpdateState.NeepUpdate;
							// PrepareOK is queued before the state, so listeners have the totals
							// when they see NeepUpdate.
							DoMainThreadPrepareOK();
						}
						
						DoMainThreadCheckState();
					}

					m_isRun = false;
				}
			}
			catch (Exception e)
			{
				UnityEngine.Debug.LogException(e);

				lock(m_lock)
				{
					// Any failure, including a failed index download, is reported as
					// LoadNetZipIndexError.
					m_CkeckZipUpdateState = CkeckZipUpdateState.LoadNetZipIndexError;
					DoMainThreadCheckState();
				}
			}
			finally
			{
				m_isRun = false;
			}
		}
		
		m_isRun = false;
		mMainDownloadThread = null;
	}

	/// <summary>
	/// 获取cdn上的ZIPIndex.xml.
	/// </summary>
	private List<UpdateIndexVo> LoadCDNZipIndex()
	{
		// An empty result means nothing to update; a failed download is turned into a WebException
		// and rethrown so the check thread reports an error.
		List<UpdateIndexVo> updateIndexList = new List<UpdateIndexVo>();

		try
		{
			string xmlCheckVO = string.Format(PRE_HTTP_URL, hostUrl, "ZIPIndex.xml", versionString);
			UnityEngine.Debug.Log(xmlCheckVO);
			byte[] fileBytes = GetURLBytes(xmlCheckVO);
			
			if (fileBytes == null)
			{
				throw new WebException("ZIPIndex.xml download failed");
			}
			string xmlString = GetUTF8StringFromBytes(fileBytes);

			XElement zipXmlXElement = XElement.Parse(xmlString);
			if (zipXmlXElement != null)
			{
				updateIndexList = GetUpdateIndexVo(zipXmlXElement);
			}
		}
		catch (Exception ex)
		{
			MUDebug.LogError(ex.Message);
			throw;
		}
		
		return updateIndexList;
	}

	/// <summary>
	/// 跳过开头的非ASCII字节，转为UTF8字符串
	/// </summary>
	/// <param name="bytes"></param>
	public static string GetUTF8StringFromBytes(byte[] bytes)
	{
		// Skips every leading byte above 127, so a UTF-8 byte order mark (EF BB BF) moves the
		// start to index 3; input made only of such bytes yields an empty string.
		int indexOfValidate = 0;
		
		for (; indexOfValidate < bytes.Length && bytes[indexOfValidate] > 127; indexOfValidate++)
		{
		}
		
		string xmlString = Encoding.UTF8.GetString(bytes, indexOfValidate, bytes.Length - indexOfValidate);
		
		return xmlString;
	}
	
	/// <summary>
	/// 获取cdn上的ZIPFilesIndex.xml.
	/// </summary>
	private Dictionary<string, string> LoadCDNZipFolesIndex()
	{
		Dictionary<string, string> zipDic = new Dictionary<string, string>();
		
		try
		{
			string xmlCheckVO = string.Format(PRE_HTTP_URL, hostUrl, "ZIPFilesIndex.xml", versionString);
			UnityEngine.Debug.Log(xmlCheckVO);
			byte[] fileBytes = GetURLBytes(xmlCheckVO);
			
			if (fileBytes == null)
			{
				return zipDic;
			}
			
			string xmlString = GetUTF8StringFromBytes(fileBytes);
			
			XElement zipXmlXElement = XElement.Parse(xmlString);
			List<XElement> filesList = XmlManager.GetXElementList(zipXmlXElement, "*");
			
			for (int i = 0; i <  filesList.Count; i++)
			{
				UpdateIndexVo vo = new UpdateIndexVo(filesList[i]);
				
				if (vo != null)
				{
					// A repeated name overwrites the earlier CRC, so the last entry wins.
					zipDic[vo.FileName] = vo.CRC32;
				}
			}

			return zipDic;
		}
		catch (Exception ex)
		{
			MUDebug.LogError(ex.Message);
		}
		
		return zipDic;
	}

	/// <summary>
	/// 加载所有文件的列表
	/// </summary>
	/// <returns></returns>
	private Dictionary<string, string> LoadCDNFilesIndex()
	{
		Dictionary<string, string> zipDic = new Dictionary<string, string>();
		
		try
		{
			
			List<XElement> fileElements = null;

			//尝试从本地解析CDN索引_如果成功则不再查询http.
			if (null != LogicResDownload.NetIndexXML) {
				lock (LogicResDownload.NetIndexXML) {
					fileElements = XmlManager.GetXElementList (LogicResDownload.NetIndexXML,"File");
				}
			} else {
				//本地没有索引则查询http
				string xmlCheckVO = string.Format(PRE_HTTP_INDEX_URL, hostUrl, "index.xml", versionString);
				UnityEngine.Debug.Log(xmlCheckVO);
				byte[] fileBytes = GetURLBytes(xmlCheckVO);
				
				if (fileBytes == null)
				{
					return zipDic;
				}
				
				string xmlString = GetUTF8StringFromBytes(fileBytes);
				
				XElement zipXmlXElement = XElement.Parse(xmlString);

				fileElements = XmlManager.GetXElementList (zipXmlXElement, "File");

			}

			string Name,CRC23;
			for (int i = 0; i <  fileElements.Count; i++)
			{
				 // Each File element contributes its Name and CRC32 attributes; a later duplicate
				 // Name replaces the earlier value.
				 Name = XmlManager.GetXElementAttributeStr(fileElements[i],"Name");
				 CRC23 = XmlManager.GetXElementAttributeStr(fileElements[i],"CRC32");
				zipDic[Name] = CRC23;
			}

			return zipDic;
		}
		catch (Exception ex)
		{
			MUDebug.LogError(ex.Message);
		}
		
		return zipDic;
	}
	
	/// <summary>
	/// 获取资源_发起http请求的接口
	/// </summary>
	private byte[] GetURLBytes(string url)
	{
		byte[] bytes = null;

		var request = WebRequest.Create(url) as HttpWebRequest;
		request.Method = "GET";
		WebResponse response = request.GetResponse();
		
		Stream reader = null;
		MemoryStream ms = null;
		
		bool beSuccess = false;
		
		try
		{
			long contentLength = response.ContentLength;
			long totalLength = contentLength;
			reader = response.GetResponseStream();
			ms = new MemoryStream();
			int readLength = -1;
			
			// Copying continues only while the declared length is still positive, so a response
			// reporting ContentLength of -1 copies nothing.
			while ((readLength = reader.Read(mBuff, 0, mBuff.Length)) > 0 && contentLength > 0)
			{
				contentLength -= readLength;
				ms.Write(mBuff, 0, readLength);
			}
			
			beSuccess = true;
		}
		catch (Exception ex)
		{
			UnityEngine.Debug.LogException(ex);
			beSuccess = false;
		}
		finally
		{
			if (response != null)
			{
				response.Close();
			}

			if (request != null)
			{
				request.Abort();
			}

			if (ms != null)
			{
				ms.Close();
				
				if (beSuccess)
				{
					// MemoryStream.ToArray still works after Close, so the bytes are taken only
					// when the read finished.
					bytes = ms.ToArray();
				}
				
				ms.Dispose();
			}
			
			if (reader != null)
			{
				reader.Close();
				reader.Dispose();
			}
		}
		
		return bytes;
	}

	/// <summary>
	/// Each File child becomes one UpdateIndexVo, kept in document order.
	/// </summary>
	private List<UpdateIndexVo> GetUpdateIndexVo(XElement zipXmlXElement)
	{
		List<UpdateIndexVo> updateIndexList = new List<UpdateIndexVo>();
		List<XElement> fileList = XmlManager.GetXElementList(zipXmlXElement, "File");

		for (int i = 0; i <  fileList.Count; i++)
		{
			UpdateIndexVo updateIndexVo = new UpdateIndexVo(fileList[i]);
			updateIndexList.Add(updateIndexVo);
		}

		return updateIndexList;
	}
	
	/// <summary>
	/// Shared by the download loop and OnZipResult, which alone advances it.
	/// </summary>
	private int m_downIndex = 0;	//下载序列指针
	/// <summary>
	/// 下载线程
	/// </summary>
	private void RunDownloadThread()
	{
		// Listeners are told about Updating before either index is loaded.
		lock (m_lock)
		{
			m_CkeckZipUpdateState = CkeckZipUpdateState.Updating;
			DoMainThreadCheckState();
		}

		// Both CRC maps are needed by IsUnZipFile; if either cannot be loaded the run ends with
		// UpdateError and nothing is downloaded.
		if (m_needToUpdateZIPFileDic.Count <= 0)
		{
			m_needToUpdateZIPFileDic = LoadCDNZipFolesIndex();
			
			if (m_needToUpdateZIPFileDic.Count <= 0)
			{
				m_CkeckZipUpdateState = CkeckZipUpdateState.UpdateError;
				DoMainThreadCheckState();
				m_isRun = false;
				mMainDownloadThread = null;

				
				return;
			}
		}

		//尝试加载内建resourceindext.
		if (m_needCDNFileIndexDic.Count <= 0)
		{
			m_needCDNFileIndexDic = LoadCDNFilesIndex();
			
			if (m_needCDNFileIndexDic.Count <= 0)
			{
				m_CkeckZipUpdateState = CkeckZipUpdateState.UpdateError;
				DoMainThreadCheckState();
				m_isRun = false;
				mMainDownloadThread = null;

				
				return;
			}
		}

		//文件序列
		List<string> updateFileList = new List<string>();
		
		while (m_isRun)
		{
			
			try
			{
				int total = 0;
				
				lock (m_lock)
				{
					total = m_needToUpdateZIPFileList.Count;


					for (int i = 0; i < total; i++)
					{
						var current = m_needToUpdateZIPFileList[i];
						updateFileList.Add(current.FileName);
					}
				}
				
				m_failedNum = 0;
				m_downIndex = 0;
				// DownLoadZipFile runs synchronously and ends in OnZipResult, which advances
				// m_downIndex on success or after the third failure; otherwise the same file is
				// tried again.
				while (m_downIndex < updateFileList.Count)
				{

					//这里的if判断自动跳过本地已下载的zip
					string outFile = string.Format(DOWNLOAD_TEMP_PATH, m_persistentDataPath, updateFileList[m_downIndex]);
					string backFile = outFile + ".bak";
					
					// A marker means the zip was already unpacked, so it is skipped without
					// counting toward the totals.
					if (File.Exists (backFile)) {
						++m_downIndex; //跳过
						//已经下载跳过。
						continue;
					}


					DownLoadZipFile(updateFileList[m_downIndex]);
                }
            }
            catch (Exception ex)
            {
				if(ex.GetType() != typeof(ThreadAbortException))
					MUDebug.LogException(ex);
            }
            finally
            {
                m_isRun = false;
            }
        }

		lock (m_lock)
		{
			// Any exit without UpdateFinish, including one where the last file was skipped after
			// failures, is reported as UpdatePause.
			if (m_CkeckZipUpdateState != CkeckZipUpdateState.UpdateFinish)
			{
				m_CkeckZipUpdateState = CkeckZipUpdateState.UpdatePause;
			}
			
			DoMainThreadCheckState();
		}
		
		m_isRun = false;
		mMainDownloadThread = null;
	}

	/// <summary>
	/// 下载tmsk_outFile.zip。
	/// </summary>
	/// <param name="filePath">File path.</param>
	public void DownLoadZipFile(string filePath)
	{
		DownloadZipAsset(hostUrl, filePath, new Action<bool>(OnZipResult), new Action<long, long>(OnZipProgress));
	}

	private void OnZipResult(bool beSuccess)
	{
		if (beSuccess)
		{
			lock (m_lock) {
				m_failedNum = 0;
				// Uses the pending list's FileSize rather than the bytes received, so a resumed
				// file still adds its full size.
				m_downloadedFileSize += m_needToUpdateZIPFileList[m_downIndex].FileSize;
				m_downloadedFileCount++;
			
				// Only success on the last index sets UpdateFinish; the nested lock is allowed
				// because Monitor locks are re-entrant.
				if (m_downIndex == m_needToUpdateZIPFileList.Count - 1)
				{
					lock (m_lock)
					{
						m_CkeckZipUpdateState = CkeckZipUpdateState.UpdateFinish;
						DoMainThreadCheckState();
					}
				}

				MUDebug.Log(m_downloadedFileCount + "/" + m_downIndex);
			}

			m_downIndex ++;
		}
		else
		{
			++m_failedNum;

			// Example: the third failure on index 2 resets the count and moves on to index 3,
			// leaving that zip without a marker for the next run.
			if (m_failedNum >= 3)
			{
				MUDebug.LogError("下载次数超过3次，跳过此文件" + m_needToUpdateZIPFileList[m_downIndex].FileName);
				m_failedNum = 0;
				++m_downIndex;
			}
			else 
			{
				MUDebug.LogError("下载失败次数 " + m_failedNum + "将继续下载 " + m_needToUpdateZIPFileList[m_downIndex].FileName);
			}
			try
			{
				// The 3-second pause before a retry happens only while a worker thread is still
				// recorded.
				if (mMainDownloadThread != null)
				{
					Thread.Sleep(3000);
				}
			}
			catch (Exception)
			{
			
			}
		}
		
		MUDebug.Log(beSuccess);
	}

	private void OnZipProgress(long totalSize, long currentDownSize)
	{
		lock (m_lock)
		{
			// The stored values are read when the queued callback runs, so listeners may see newer
			// numbers than the ones queued here.
			m_currentFileSize = totalSize;
			m_currentFileDownloadSize = currentDownSize;
		}
		
		DoMainThreadDownloadingProgress();
	}


	private void DownloadZipAsset(string host, string path, Action<bool> OnResult, Action<long, long> OnProgress)
	{
		bool needDelete = false;
		
		string outFile = string.Format(DOWNLOAD_TEMP_PATH, m_persistentDataPath, path);

		// A name that resolves outside the temp folder is reported as a failed result without any
		// request being sent.
		if (!IsInsideTempFolder(outFile))
		{
			MUDebug.LogError("Invalid zip file path: " + path);
			try
			{
				OnResult(false);
			}
			catch (Exception)
			{
				
			}
			return;
		}

		string dir = Path.GetDirectoryName(outFile);

		string url = string.Format(PRE_HTTP_URL, host, path, versionString);
		UnityEngine.Debug.Log(url);

		var request = WebRequest.Create(url) as HttpWebRequest;
		request.Method = "GET";
		
		// calculate if resume download

		WebResponse response = null;
		
		Stream reader = null;
		FileStream writer = null;
		
		bool beSuccess = false;
		
		try
		{
			if (!Directory.Exists(dir))
				Directory.CreateDirectory(dir);

			// Resume: an existing partial file is opened, writing continues at its end, and only
			// the remaining bytes are requested. Example: 400000 bytes on disk and a ContentLength
			// of 600000 give a total of 1000000.
			writer = new FileStream(outFile, FileMode.OpenOrCreate, FileAccess.Write);
			
			long startPos = writer.Length;
			writer.Seek(startPos, SeekOrigin.Begin);
			request.AddRange((int)startPos);

			response = request.GetResponse();
			reader = response.GetResponseStream();
			
			long contentLength = response.ContentLength;
			long totalLength = contentLength + startPos;
			int readLen = -1;
			int progressCounter = 0;
			
			while ((readLen = reader.Read(mBuff, 0, mBuff.Length)) > 0 && contentLength > 0)
			{
				contentLength -= readLen;
				writer.Write(mBuff, 0, readLen);
				
				progressCounter++;

				// Progress is sent on every eleventh read instead of every read, to limit the
				// queued callbacks.
				if (progressCounter > 10)
				{
					OnProgress(totalLength, totalLength - contentLength);
					progressCounter = 0;
				}
			}
			
			beSuccess = true;
			MUDebug.LogError("UnZipAndDeleteZIP complete :" + path);
		}
		catch (Exception ex)
		{
			if (ex.GetType() == typeof(WebException))
			{
				WebException webException = (WebException)ex;
				
				// An HTTP error status marks the partial file for deletion, so the next attempt
				// starts again from byte zero.
				if (webException.Status == WebExceptionStatus.ProtocolError)
				{
					needDelete = true;
				}
			}
			else
			{
				if (ex.GetType() != typeof(ThreadAbortException))
				{
					MUDebug.LogException(ex);
				}
			}

			beSuccess = false;
		}
		finally
		{
			if (response != null)
			{
				response.Close();
			}

			if (request != null)
			{
				request.Abort();
			}

			if (writer != null)
			{
				writer.Close();
				writer.Dispose();
			}
			
			if (reader != null)
			{
				reader.Close();
				reader.Dispose();
			}
			
			if (beSuccess)
			{
				// A successful unzip leaves the ".bak" marker that both loops use to skip this
				// zip; a failed unzip deletes the zip so it is fetched again in full.
				bool unZipSuccess = UnZipAndDeleteZIP(outFile);
				
				if(unZipSuccess)
				{	
					File.WriteAllText(outFile + ".bak","downLoaded");			
				}else{
					beSuccess = false;	
					
					if (File.Exists(outFile))
					{
						File.Delete(outFile);
					}			
				}
			}
			else if (needDelete)
			{
				if (File.Exists(outFile))
				{
					File.Delete(outFile);
				}
			}
		}

		try
		{
			// Exceptions from the callback are discarded so they cannot escape this method.
			OnResult(beSuccess);
		}
		catch (Exception)
		{
			
		}
	}

	private bool IsInsideTempFolder(string outFile)
	{
		try
		{
			// The empty name gives the temp folder path with its trailing slash; the path must be
			// strictly longer and start with it, so "../x.zip" is rejected. Any exception from
			// GetFullPath counts as outside.
			string baseDir = Path.GetFullPath(string.Format(DOWNLOAD_TEMP_PATH, m_persistentDataPath, string.Empty));
			string fullPath = Path.GetFullPath(outFile);
			return fullPath.Length > baseDir.Length && fullPath.StartsWith(baseDir, StringComparison.Ordinal);
		}
		catch (Exception)
		{
			return false;
		}
	}

	/// <summary>
	/// zip解压缩
	/// </summary>
	/// <param name="filePath"></param>
	private bool UnZipAndDeleteZIP(string filePath)
	{
		bool needDelete = true;

		DateTime startTime = DateTime.Now;
		// Backslashes are normalized before the path is passed to the extractor.
		filePath = filePath.Replace("\\", "/");
		UnZipFloClass unZipFloClass = new UnZipFloClass();
		// Extracts into the persistent data folder, passing IsUnZipFile as the per-entry check;
		// the zip is deleted only when this returns true.
		needDelete = unZipFloClass.unZipFile_new(filePath, m_persistentDataPath, IsUnZipFile,false);

		if (needDelete)
		{	
			DateTime endTime = DateTime.Now;
			TimeSpan TimeSpa = endTime - startTime;
			MUDebug.Log("解压:" + filePath + "   耗时: " + TimeSpa.TotalSeconds);

			//当解压成功后会删除zip包
			if(File.Exists(filePath))
			{
				File.Delete(filePath);
				MUDebug.Log("Delete file:"+filePath);
			}
			
		}
		
		return needDelete;
	}
	
	/// <summary>
	/// 两份索引中的校验码一致时才解压该文件
	/// </summary>
	/// <param name="fileName"></param>
	/// <returns></returns>
	public bool IsUnZipFile(string fileName)
	{
		// Both maps must already be loaded; otherwise nothing is extracted.
		if (m_needCDNFileIndexDic.Count <= 0 || m_needToUpdateZIPFileDic.Count <= 0)
		{
			MUDebug.LogError("这种情况理论上不会存在，但是以防万一，还是就不要重写了");
			return false;
		}
		
		string jiaoyanma = "";		//保存的
		string banbenhao = "";		//服务器的
		
		//3a0f5c1179dba63254a51b1a86195001
		
		m_needCDNFileIndexDic.TryGetValue(fileName, out jiaoyanma);
		
		//1;3a0f5c1179dba63254a51b1a86195001;/Dictionary/precision/Skill/StateEffectExp.bin
		m_needToUpdateZIPFileDic.TryGetValue(fileName, out banbenhao);

		// TryGetValue yields null for a missing key, so a name missing from both maps still
		// matches, while a name missing from one map does not.
		if(jiaoyanma != banbenhao)
		{
			return false;
		}

		return true;
	}
}
