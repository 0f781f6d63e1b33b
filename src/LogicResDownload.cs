/*
 * Keeps the shared static state for resource downloads and split packages: version and index XML
 * elements, package flags, the record of items already downloaded, and two lists of map codes
 * (downloaded and still queued). It reads the download record from a '|'-separated text file in
 * the persistent path. It gathers each map's monster, NPC and decoration IDs from map settings and
 * config tables, and checks whether their assets are still needed. It also loads the installed
 * package's file list from InitPackage.xml. ReadHaveDownloadInfo must run before
 * InitAllDownloadedMapCode, because the latter only queues maps when DownLoadInfos is non-empty;
 * UpdateIndexVo holds the attributes of one file entry in an index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using Mellalia.Contract;
using UnityEngine;
using Mellalia.Xml;
using AldaRix;
using AldaRix.GameEngine.Logic;
public class LogicResDownload
{
    public static XElement VersionXml = null;//小包包本机版本表文件index
    #region xml节点
    public static XElement PersistentVersionXML = null;//外网Version路径
    public static XElement NetVersionXML = null;//外网Version路径
    public static XElement IndexXML = null;//本地路径Index资源清单xml
    public static XElement PersistentIndexXML = null;//本地路径Index资源清单xml
    #endregion
    #region 强制更新目录
    /// <summary>
    /// Path prefixes that count as force-updated; IsInForceUpdateList treats an empty list as
    /// "everything is forced".
    /// </summary>
    public static List<string> ForceDownloadRes = new List<string>();
    public static List<string> InitPackageFiles = new List<string>();
    #endregion 强制更新目录
    public static bool IsMiniPackage = false;//是否小包
    public static bool IsFenBao = false;//是否分包
    public static bool IsOpenInitPackageDown = false;//是否访问首包补漏
    public static bool IsRedownloadUI = false;//是否重新下载分包

    public static FenBaoDownloadType FenBaoType = FenBaoDownloadType.None;

    public static bool IsMiniPackUpdated = false;
    public static bool IsFullPackUpdated = false;
    public static bool IsMiniPackZipUpdated = false;

    public static string AreaId = "0";
    public static string PtId = "0";
    public static string AppLevelUpVerCode = "1000";

    public static bool IsMUNewUpdateNormal()
    {
            bool IsOK=true;
        
        return IsOK;
    }

    public static XElement NetIndexXML = null;//外网Index路径

    /// <summary>
    /// Only under low-memory quality, and only for the Equip, Decoration, NPC and Monster folders,
    /// the suffix goes before the last dot, e.g. "Sword.prefab" becomes "Sword_Low.prefab". The
    /// name must contain a dot, since Insert throws on the -1 that LastIndexOf returns otherwise.
    /// </summary>
    public static string GetResName(string folder, string name)
	{
		if(LGQualityManager.LowMem)
		{
			if(folder == "Equip" || folder == "Decoration" || folder == "NPC" || folder == "Monster"){
				return name.Insert(name.LastIndexOf('.'),"_Low");
			}
		}
		return name;
	}
	/// <summary>
	/// Replaces any existing file and creates the parent folder first, so callers need not prepare
	/// directories. Every exception is logged and reported as false instead of being thrown.
	/// </summary>
	public static bool SaveBytesToFile(string path, byte[] bytes)
    {
        try
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            // Only '/' marks the folder part, e.g. "a/b/c.bin" creates "a/b"; a path without '/'
            // is written with no directory creation.
            int len = path.LastIndexOf('/');
            if (len != -1)
            {
                Directory.CreateDirectory(path.Substring (0, len));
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
    /// An empty or null root reads the attribute straight from xml; a null xml or a missing root
    /// node gives string.Empty rather than null.
    /// </summary>
    public static string ReadXmlConfigStr(XElement xml , string root, string attrribName)
    {
        if (xml == null)
        {
            return string.Empty;
        }

        XElement rot = null;
        if (string.IsNullOrEmpty(root))
        {
            rot = xml;
        }
        else
        {
            rot = XmlManager.GetXElement(xml, root);
        }
        if (rot == null)
            return string.Empty;
        return XmlManager.GetXElementAttributeStr(rot, attrribName);
    }

    /// <summary>
    /// Unlike ReadXmlConfigStr there is no empty-root shortcut here; -1 marks both a null xml and a
    /// missing root node.
    /// </summary>
    public static int ReadXmlConfigInt(XElement xml, string root, string attrribName)
    {
        if (xml == null)
        {
            return -1;
        }

        XElement rot = XmlManager.GetXElement(xml, root);
        if (rot == null)
            return -1;
        return XmlManager.GetXElementAttributeInt(rot, attrribName);
    }

    public static List<string> DownLoadInfos = new List<string>();//从文件里读出的已经下载了的信息
    /// <summary>
    /// Returns false when the file had to be created empty or could not be opened, and true once
    /// its entries are loaded. Later code compares these entries against raw map ResName values.
    /// </summary>
    public static bool ReadHaveDownloadInfo()
    {
        // Clearing first keeps repeated calls from piling up duplicate entries.
        DownLoadInfos.Clear();
        StreamReader sr = null;
        string path = PathUtils.GetPersistentPath("HaveDownLoadInfos.txt");
        if (!File.Exists(path))
        {
            StreamWriter sw = File.CreateText(path);
            sw.Close();
            sw.Dispose();
            return false;
        }
        try
        {
            sr = File.OpenText(path);
        }
        catch (Exception)
        {
            MUDebug.LogError("持久化目录没有找到HaveDownLoadInfos");
            return false;
        }
        string str = sr.ReadToEnd();
        // Empty pieces are skipped, so "A||B|" yields just "A" and "B".
        string[] downloadInfos = str.Split('|');
        for (int i = 0; i < downloadInfos.Length; i++)
        {
            if(!string.IsNullOrEmpty(downloadInfos[i]))
                DownLoadInfos.Add(downloadInfos[i]);
        }
        sr.Close();
        sr.Dispose();
        return true;
    }
    public static void SaveDownloadInfo(string info)
    {
    }

    /// <summary>
    /// Returns null only when the map has neither fenbao.xml nor Monsters.xml, and an empty list
    /// when the file has no Monster nodes. Codes are de-duplicated, keeping first-seen order.
    /// </summary>
    public static List<int> GetMonsterListByMapCod(int mapCode)
    {
        XElement fenBaoXml = null;
        fenBaoXml = XmlManager.GetGameMapSettingsXml(mapCode, "fenbao.xml");
        if (fenBaoXml == null)
        {
            fenBaoXml = XmlManager.GetGameMapSettingsXml(mapCode, "Monsters.xml");
        }

        if (fenBaoXml == null)
        {
            return null;
        }

        List<int> monsterList = new List<int>();
        List<XElement> monsterXmlList = XmlManager.GetXElementList(fenBaoXml, "Monster");
        if (monsterXmlList != null)
        {
            for (int i = 0; i < monsterXmlList.Count; i++)
            {
                XElement moXml = monsterXmlList[i];
                int code = XmlManager.GetXElementAttributeInt(moXml, "Code");
                if (!monsterList.Contains(code))
                {
                    monsterList.Add(code);
                }
            }
        }
        return monsterList;
    }

    /// <summary>
    /// Returns null when npcs.xml is absent; unlike the monster list, duplicate codes are kept.
    /// </summary>
    public static List<int> GetNPCListByMapCod(int mapCode)
    {
        List<int> NPCList = new List<int>();
        XElement npcDataXml = XmlManager.GetGameMapSettingsXml(mapCode, "npcs.xml");

        if (npcDataXml == null)
        {
            return null;
        }

        List<XElement> NpcXmlList = XmlManager.GetXElementList(npcDataXml, "NPC");
        for (int i = 0; i < NpcXmlList.Count; i++)
        {
            NPCList.Add(XmlManager.GetXElementAttributeInt(NpcXmlList[i], "Code"));
        }
        return NPCList;
    }

    /// <summary>
    /// Flattens every decoration ID used by the monster's skills into one list, in skill order,
    /// without removing duplicates. Unknown skill IDs are logged and skipped, and non-numeric IDs
    /// in SkillIDs, MagicCode or FlyDecoration make Convert.ToInt32 throw.
    /// </summary>
    public static List<int> GetMonsterDecoId(int monsterID)
    {
        List<int> AllSkillIDs = new List<int>();
        List<int> AllDecoIDs = new List<int>();

        MonsterVO monsterItem = ConfigMonsters.GetMonsterXmlNodeByID(monsterID);
        if (monsterItem != null && !string.IsNullOrEmpty(monsterItem.SkillIDs))
        {
            string[] tmpSkillIDs = monsterItem.SkillIDs.Split(',');
            for (int i = 0; i < tmpSkillIDs.Length; i++)
            {
                AllSkillIDs.Add(Convert.ToInt32(tmpSkillIDs[i]));
            }

        }
        for (int i = 0; i < AllSkillIDs.Count; i++)
        {
            MagicInfoVO skillVO01 = ConfigVO<MagicInfoVO>.Instance.GetData(AllSkillIDs[i]);
            if (skillVO01 == null)
            {
                MUDebug.LogError("策划又乱配技能表里没有这个技能 " + AllSkillIDs[i]);
                continue;
            }
            if (!string.IsNullOrEmpty(Convert.ToString(skillVO01.MagicCode)))
            {
                // MagicCode is either one ID or a '|'-separated set; "12|-1|30" adds 12 and 30, as
                // -1 means no effect.
                if (!skillVO01.MagicCode.Contains("|"))
                {

                    int tmpAllEffect = Convert.ToInt32(skillVO01.MagicCode);//包括攻击特效和受击特效。
                    if (tmpAllEffect != -1)
                        AllDecoIDs.Add(tmpAllEffect);//拼接几个特效
                }
                else
                {
                    string[] tmpallEffect = skillVO01.MagicCode.Split('|');
                    foreach (string strTmp in tmpallEffect)
                    {
                        int tmpOne = Convert.ToInt32(strTmp);
                        if (tmpOne != -1)
                            AllDecoIDs.Add(tmpOne);//拼接几个特效
                    }
                }
            }
            if (!string.IsNullOrEmpty(skillVO01.FlyDecoration))
            {
                int tmpflyEffect = Convert.ToInt32(skillVO01.FlyDecoration);//拼接细节
                if (tmpflyEffect != -1)
                    AllDecoIDs.Add(tmpflyEffect);//拼接几个特效
            }
            // Target and delay decorations use the non-throwing conversion and are only added when
            // positive, so 0 and negative values are both ignored.
            if (Global.SafeConvertToInt32(skillVO01.TargetDecoration) > 0)
            {
                AllDecoIDs.Add(Global.SafeConvertToInt32(skillVO01.TargetDecoration));
            }
            if (Global.SafeConvertToInt32(skillVO01.DelayDecoration) > 0)
            {
                AllDecoIDs.Add(Global.SafeConvertToInt32(skillVO01.DelayDecoration));
            }
        }
        return AllDecoIDs;
    }

    // 判断资源是否已在本地。
    public static bool isLoadMap(int mapCode)
    {
        // 对应地图
        SettingMapVO mapSetData = ConfigVO<SettingMapVO>.Instance.GetData(mapCode);
        if (mapSetData == null)
        {
            return false;
        }

        // The map is checked under the "Map/" prefix, and the result is the inverse of
        // IsMapContainsInLocal: true means the map is not available locally. A missing map config
        // returns false.
        string resId = "Map/" + mapSetData.ResName;
        MUDebug.Log("资源ID : " + resId);
        return !IsMapContainsInLocal(resId);
    }
    /// <summary>
    /// Returns the part before the first '/', e.g. "Monster/Boss01" gives "Monster"; an ID without
    /// '/' makes Substring throw.
    /// </summary>
    public static string GetAssestFolderName(string bundleID)
    {
        int a = bundleID.IndexOf('/');
        return bundleID.Substring(0, a);
    }

    /// <summary>
    /// 判断资源是否已存在本地
    /// </summary>
    /// <param name="assestID">资源id，或者资源地址</param>
    /// <returns></returns>
    public static bool IsMapContainsInLocal(string assestID)
    {
        //非分包：资源都在本地，直接返回true
        if (!IsFenBao)
        {
            return true;
        }

        //分包：判断持久化目录或安装包中是否有该资源
        string localPath = PathUtils.GetPersistentPath(assestID);
        if (!File.Exists(localPath) && (!IsInPackage(assestID)))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 判断当前地图的所有资源是否都已下载完成
    /// </summary>
    private static bool IsCurrentMapAllResDownloaded(int MapCode)
    {
        // Checks go in a fixed order: monster models, then NPC models, then each monster's skill
        // decorations. The first asset that still needs downloading returns false. A missing
        // config entry for any listed ID also counts as not downloaded, while a null list (no map
        // file) is treated as nothing to check.
        bool ret = true;
		
        List<int> mMonsterList = GetMonsterListByMapCod(MapCode);
        if (mMonsterList != null)
        {
            MonsterVO mMonsterVo = null;
            for (int j = 0; j < mMonsterList.Count; j++)
            {
                mMonsterVo = ConfigMonsters.GetMonsterXmlNodeByID(mMonsterList[j]);
                if (mMonsterVo == null)
                {
                    return false;
                }
                // Folder prefixes here ("Monster/", "Npc/", "Decoration/") must match the asset
                // IDs that DownLoadAssestManager expects.
                if (DownLoadAssestManager.Instance.IsNeedDownloadMapAsset("Monster/" + mMonsterVo.ResName))
                {
                    return false;
                }
            }
        }
        List<int> mNPCList = GetNPCListByMapCod(MapCode);
        if (mNPCList != null && mNPCList.Count > 0)
        {
            for (int j = 0; j < mNPCList.Count; j++)
            {
                NPCInfoVO npcData = ConfigVO<NPCInfoVO>.Instance.GetData(mNPCList[j]);
                if (npcData == null)
                {
                    return false;
                }
                if (DownLoadAssestManager.Instance.IsNeedDownloadMapAsset("Npc/" + npcData.ResName))
                {
                    return false;
                }
            }
        }
        if (mMonsterList != null && mMonsterList.Count > 0)
        {
            for (int j = 0; j < mMonsterList.Count; j++)
            {
                List<int> deList = GetMonsterDecoId(mMonsterList[j]);
                if (deList != null && deList.Count > 0)
                {
                    for (int i = 0; i < deList.Count; i++)
                    {
                        DecorationVO decoData = ConfigVO<DecorationVO>.Instance.GetData(deList[i]);
                        if (decoData == null)
                        {
                            return false;
                        }
                        if (DownLoadAssestManager.Instance.IsNeedDownloadMapAsset("Decoration/" + decoData.ResName))
                        {
                            return false;
                        }
                    }
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// 判断是否需要弹出是否要从CDN下载资源的框
    /// </summary>
    /// <param name="newMapCode"></param>
    public static bool IsPopupDownloadMapWindow(int mapCode)
    {
        return false;
    }

    /// <summary>
    /// 获取分包地图的大小
    /// </summary>
    /// <param name="mapCode"></param>
    /// <returns>地图大小</returns>
    public static int GetFenBaoMapSize(int mapCode)
    {
        return 0;
    }

    /// <summary>
    /// 根据副本Id获取地图code，取不到时返回0
    /// </summary>
    /// <param name="FuBenId"></param>
    /// <returns></returns>
    public static int GetFuBenMapCode(int FuBenId)
    {
        FuBenVO fubenVo = FuBenVO.GetFuBenVOById(FuBenId);
        if (fubenVo == null)
        {
            return 0;
        }
        return fubenVo.MapCode;
    }


    /// <summary>
    /// 初始化已经下载过的地图code
    /// </summary>
    public static void InitAllDownloadedMapCode()
    {
        // Maps with FenBao 0 ship with the game and are marked downloaded at once. Split maps are
        // queued only when DownLoadInfos is non-empty and lacks their ResName, so if the record
        // was never read or is empty, no map is queued.
        ConfigVO<SettingMapVO>.Instance.GetData().Each((k, v) =>
        {
            if (v.FenBao == 0)
            {
                if (!mDownloadedMapList.Contains(k))
                {
                    mDownloadedMapList.Add(k);
                }
            }
            else
            {
                if (!mDownloadMapQueue.Contains(k))
                {
                    if (DownLoadInfos != null)
                    {
                        if (DownLoadInfos != null && DownLoadInfos.Count > 0)
                        {
                            if (!DownLoadInfos.Contains(v.ResName))//没有下载过这张地图
                            {
                                mDownloadMapQueue.Add(k);
                            }
                        }
                    }
                }
            }
        });
        MUDebug.Log("=== InitAllDownloadedMapCode 配置加载完成！");
    }
    /// <summary>
    /// 下载完一首作之后调用：更新已下载列表，下载队列
    /// </summary>
    /// <param name="mapCode"></param>
    public static void AddDownloadedMap(int mapCode)
    {
        if (!mDownloadedMapList.Contains(mapCode))
        {
            mDownloadedMapList.Add(mapCode);
        }
        if (mDownloadMapQueue.Contains(mapCode))
        {
            mDownloadMapQueue.Remove(mapCode);
        }
    }
    /// <summary>
    /// 取得分包队列
    /// </summary>
    /// <returns></returns>
    public static List<int> GetDownloadMapQueue()
    {
        return mDownloadMapQueue;
    }

    public static XElement NetZIPIndexXML = null;//更新包外网Index路径
    public static XElement PersistentZIPIndexXML = null;//更新包本地路径Index资源清单xml
    public static XElement PersistenInitPackageZIPIndex = null;//持久化目录InitPackageZIPIndex资源清单
    public static XElement NetInitPackageZIPIndex = null;//cdn 上的InitPackageZIPIndex资源清单
    public static XElement PersistenMutiLocalZIPIndex = null;//持久化目录 本地相关更新配置表迭代包的的资源清单
    public static XElement NetMutiLocalZIPIndex = null;//cdn 上的 本地相关更新配置表迭代包的的资源清单

    /// <summary>
    /// 判定本地资源版本是否高于CND资源版本，若更高，则使用本地资源
    /// </summary>
    public static bool IsLocalResCodeBiggerThanCDN()
    {
        return true;
    }

    public static bool IsGameResFullPackage = false;
    /// <summary>
    /// Keyed by file name from InitPackage.xml, and filled by InitInPackageRes.
    /// </summary>
    static Dictionary<string, bool> m_dicInPackage = new Dictionary<string, bool>();

    private static bool isOpenCheckMap = true;
    public static bool IsFirstPopupDownloadMapWindowInWorldMap = false;
    public static bool IsKuaFuHuoDongFenBaoMap = false;
    public static bool IsFuBenFenBaoMap = false;
    /// <summary>
    /// Maps that need no download; this list and mDownloadMapQueue are filled by
    /// InitAllDownloadedMapCode and updated by AddDownloadedMap.
    /// </summary>
    private static List<int> mDownloadedMapList = new List<int>();
    private static List<int> mDownloadMapQueue = new List<int>();
    public static bool IsOBB = false;

    /// <summary>
    /// Unity coroutine: it has to be started with StartCoroutine and only fills m_dicInPackage
    /// after the WWW request has finished. On a request error it logs and stops before any parsing.
    /// </summary>
    public static IEnumerator InitInPackageRes()
    {
        string Url = PathUtils.SteamingAssetsPath_DontUseThis ("InitPackage.xml");

        WWW www = new WWW(Url);
        MUDebug.Log(www.url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            MUDebug.LogError(www.error);
            MUDebug.LogError("获取安装包中InitPackage.xml错误");
            yield break;
        }
        string content = (Global.GetUTF8StringFromBytes(www.bytes));

        XElement xml = XElement.Parse(content);
        if (xml == null)
        {
            MUDebug.LogError("安装包中InitPackage.xml错误");
            yield break;
        }
        www.Dispose();

        List<XElement> xmlNodeList = XmlManager.GetXElementList(xml, "File");
        for (int i = 0; i < xmlNodeList.Count; i++)
        {
            string res = XmlManager.GetXElementAttributeStr(xmlNodeList[i], "Name");
            // Indexer assignment means a file name listed twice just sets the same key again
            // instead of throwing.
            m_dicInPackage[res] = true;
        }
    }

    /// <summary>
    /// A full-resource package answers true for any file without a lookup; otherwise
    /// DownLoadAssestManager decides from its streaming-assets contents.
    /// </summary>
    public static bool IsInPackage(string fileName)
    {
        if (IsGameResFullPackage)
        {
            return true;
        }
        return DownLoadAssestManager.Instance.IsContainsInStremAssest(fileName);
    }

    /// <summary>
    /// Prefix match: with ForceDownloadRes holding "UI/", the file "UI/Main.bundle" returns true
    /// and "Map/A.bundle" returns false.
    /// </summary>
    public static bool IsInForceUpdateList(string tagFile)
    {
        if (ForceDownloadRes.Count == 0)
            return true;
        for (int i = 0; i < ForceDownloadRes.Count; ++i)
        {
            if (tagFile.StartsWith(ForceDownloadRes[i]))
            {
                return true;
            }
        }
        return false;
    }
}

/// <summary>
/// One file entry of an update index. The XElement constructor reads the ID, FileSize, CRC32 and
/// FileName attributes; the CRC32 is kept as its raw attribute string.
/// </summary>
public class UpdateIndexVo
{
    public UpdateIndexVo()
    {
    }
    public UpdateIndexVo(XElement fileXmlItem)
    {
        FileID = XmlManager.GetXElementAttributeStr(fileXmlItem, "ID");
        FileSize = XmlManager.GetXElementAttributeLong(fileXmlItem, "FileSize");
        CRC32 = XmlManager.GetXElementAttributeStr(fileXmlItem, "CRC32");
        FileName = XmlManager.GetXElementAttributeStr(fileXmlItem, "FileName");
    }
    public string FileID { get; set; }
    public Int64 FileSize { get; set; }
    public string CRC32 { get; set; }
    public string FileName { get; set; }
}
