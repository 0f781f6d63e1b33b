/*
 * Plain data holders for the download code and a lazily built index. DownLoadFile pairs a relative
 * path with bytes that SaveFiles writes, FileData records a name and size, and IndexVO holds one
 * File element of an index XML. ConfigIndex reads LogicResDownload.PersistentIndexXML into IndexVO
 * entries on first use and looks up file sizes in them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.Networking;
using Object = UnityEngine.Object;

#region DownLoadPerFile
// 下载单个文件
public class DownLoadFile
{
    public string path;
    public byte[] fileBytes;
    public int type;

    public DownLoadFile(string _path, byte[] _fileBytes, int type = -1)
    {
        this.path = _path;
        this.fileBytes = _fileBytes;
        this.type = type;
    }
}

public class FileData
{
    public string FileName;
    public long FileSize;
    public int Type = -1;

    public FileData(string fileName, long fileSize, int type = -1)
    {
        FileName = fileName;
        FileSize = fileSize;
        Type = type;
    }
}

[Serializable]
public class IndexVO
{
    public int ID;
    public string Name;
    public long FileSize;
    public long CRC32;

    /// <summary>
    /// Missing attributes fall back to ID -1, FileSize 0 and CRC32 -1; CRC32 is a long so every
    /// unsigned 32-bit value fits.
    /// </summary>
    public void CopyFrom(Mellalia.Xml.XElement element)
    {
        ID = element.GetAttributeInt("ID", -1);
        Name = element.GetAttributeStr("Name");
        FileSize = element.GetAttributeLong("FileSize", 0);
        CRC32 = element.GetAttributeLong("CRC32", -1);
    }
}

public class ConfigIndex
    {

        private static ConfigIndex _instance;

        private List<IndexVO> _indexVOList = new List<IndexVO>();

        static ConfigIndex()
        {
        }

        public ConfigIndex()
        {
        }

        public static ConfigIndex Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ConfigIndex();
                }
                return _instance;
            }
        }

        public List<IndexVO> IndexVOList
        {
            get
            {
                // An empty list triggers a rebuild, and an absent XML returns the empty list
                // uncached, so a later access reads again.
                if (_indexVOList.Count == 0)
                {
                    if (LogicResDownload.PersistentIndexXML == null)
                    {
                        return _indexVOList;
                    }
                    var xmlElements = LogicResDownload.PersistentIndexXML.ElementsList("File");
                    if (xmlElements == null)
                    {
                        return _indexVOList;
                    }
                    for (int i = 0; i < xmlElements.Count; i++)
                    {
                        IndexVO indexVO = new IndexVO();
                        indexVO.CopyFrom(xmlElements[i]);
                        _indexVOList.Add(indexVO);
                    }
                }
                return _indexVOList;
            }
        }

        public long GetResourceFileSize(string name)
        {
            for (int i = 0; i < IndexVOList.Count; i++)
            {
                var indexVO = IndexVOList[i];
                // Substring match, first hit wins: "main" matches "UI/mainpanel"; no hit gives 0.
                if (indexVO.Name.Contains(name))
                {
                    return indexVO.FileSize;
                }
            }
            return 0;
        }

        public void ResetIndex()
        {
            // The next IndexVOList access reads the XML again.
            _indexVOList = null;
            _indexVOList = new List<IndexVO>();
        }

    }
#endregion
