/*
 * Keeps each downloaded bundle's CRC32 in a binary record file and checks files against it.
 * LoadCrcRecords must come first: it sets the directory and name every write uses and loads
 * existing records into mAssetBundles. New records wait in mTempAssetBundles or mZipAssetBundles
 * and reach the file only through WriteDownloadRecords or WriteZipDownloadRecords, which also
 * merge them into the dictionary that VerifyFile reads. While isDirty is false records are
 * appended; once set, the next WriteDownloadRecords rewrites the whole file from the dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class DownloadedAssetManifest
{
	public const string PRE_ASSETBNUDLE_PATH = "{0}/StreamingAssets/UI/{1}";
	public const string PRE_STEAMASSETS_ASSETBNUDLE_PATH = "{0}/UI/{1}";
    /// <summary>
    /// Dir "D" and name "crc" give "D/crc.unity3d".
    /// </summary>
    public const string DOWNLOAD_PATH = "{0}/{1}.unity3d";
    
    private List<BundleObject> mTempAssetBundles;
    private List<BundleObject> mZipAssetBundles;
    
    /// <summary>
    /// Set when appending would not match the intended state: a name is replaced, everything is
    /// cleared, or loading failed.
    /// </summary>
    private bool isDirty;
    
    private string mDir;
    private string mFileName;
    
    
    // KRY: {"mainpanel_1.du",{crc32}}
    private Dictionary<string, BundleObject> mAssetBundles;
    
    private DownloadedAssetManifest()
    {
        mAssetBundles = new Dictionary<string, BundleObject>();
        mTempAssetBundles = new List<BundleObject>();
        mZipAssetBundles = new List<BundleObject>();
    }
    
    public Dictionary<string, BundleObject> AssetBundles
    {
        get
        {
            return mAssetBundles;
        }
        set
        {
            mAssetBundles = value;
        }
    }
    
    private static DownloadedAssetManifest _instance;
    
    public static DownloadedAssetManifest Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DownloadedAssetManifest();
            }
            
            return _instance;
        }
    }
    
    /// <summary>
    /// With no file the dictionary stays empty but dir and name are still set. A later record for a
    /// name overwrites an earlier one. Any read exception, such as a truncated last record, drops
    /// everything read and marks the file dirty so the next WriteDownloadRecords recreates it.
    /// </summary>
    public void LoadCrcRecords(string dir, string name)
    {
        mDir = dir;
        mFileName = name;
        
        string path = string.Format(DOWNLOAD_PATH, dir, name);
        // 没有记录
        if (!File.Exists(path))
        {
            return;
        }
        
        FileStream stream = new FileStream(path, FileMode.Open);
        BinaryReader reader = new BinaryReader(stream);
        
        try
        {
            while (stream.Position < stream.Length)
            {
                BundleObject bo = BundleObject.Read(reader);
                mAssetBundles[bo.Name] = bo;
            }
        }
        catch (Exception)
        {
            mAssetBundles.Clear();
            isDirty = true;
        }
        finally
        {
            reader.Close();
            stream.Close();
        }
    }
    
    /// <summary>
    /// False for an unknown name or a different CRC.
    /// </summary>
    public bool VerifyFile(string name, uint crc)
    {
        lock (this)
        {
            BundleObject bo;
            if (mAssetBundles.TryGetValue(name,out bo))
            {
                return bo.Crc32 == crc;
            }
            return false;
        }
    }
    
    /// <summary>
    /// Records are buffered only; VerifyFile does not see them until WriteDownloadRecords runs.
    /// </summary>
    public void AddBundleObject(List<BundleObject> objects)
    {
        int count = objects.Count;
        for (int ix = 0; ix < count; ix++)
        {
            BundleObject o = objects[ix];
            if (mAssetBundles.ContainsKey(o.Name))
            {
                isDirty = true;
            }
            mTempAssetBundles.Add(o);
        }
    }
    public void AddBundleObject(BundleObject o)
    {
        if (mAssetBundles.ContainsKey(o.Name))
        {
            isDirty = true;
        }
        mTempAssetBundles.Add(o);
    }
    
    // 清除所有缓存的文件
    public void ClearAllDownloadFile()
    {
        mAssetBundles.Clear();
        isDirty = true;
    }
    
    /// <summary>
    /// Buffered apart from mTempAssetBundles and committed only by WriteZipDownloadRecords, which
    /// appends whatever isDirty says.
    /// </summary>
    public void AddZipAssetBundle(string name, uint crc)
    {
        lock (this)
        {
            mZipAssetBundles.Add(new BundleObject(name, crc));
        }
    }
    
    
    public void WriteZipDownloadRecords()
    {
        lock (this)
        {
            int count = mZipAssetBundles.Count;
            if (count > 0)
            {
                FileStream stream = null;
                BinaryWriter writer = null;
                
                try
                {
                    stream = new FileStream(string.Format(DOWNLOAD_PATH, mDir, mFileName), FileMode.Append);
                    writer = new BinaryWriter(stream);
                    for (int ix = 0; ix < count; ix++)
                    {
                        BundleObject bo = mZipAssetBundles[ix];
                        mAssetBundles[bo.Name] = bo;
                        bo.Write(writer);
                    }
                }
                finally
                {
                    stream.Flush();
                    writer.Flush();
                    
                    writer.Close();
                    mZipAssetBundles.Clear();
                    stream.Close();
                }
            }
        }
    }
    /// <summary>
    /// Clean: buffered records are appended after the existing ones, which loading resolves by
    /// keeping the last per name.
    /// </summary>
    public void WriteDownloadRecords()
    {
        lock (this)
        {
            if (!isDirty)
            {
                // 简单的方式写入，不需要重新写入整个文件
                int count = mTempAssetBundles.Count;
                if (count > 0)
                {
                    FileStream stream = null;
                    BinaryWriter writer = null;
                    
                    try
                    {
                        stream = new FileStream(string.Format(DOWNLOAD_PATH, mDir, mFileName), FileMode.Append);
                        writer = new BinaryWriter(stream);
                        for (int ix = 0; ix < count; ix++)
                        {
                            BundleObject bo = mTempAssetBundles[ix];
                            mAssetBundles[bo.Name] = bo;
                            bo.Write(writer);
                        }
                    }
                    finally
                    {
                        stream.Flush();
                        writer.Flush();
                        
                        writer.Close();
                        mTempAssetBundles.Clear();
                        stream.Close();
                    }
                }
            }
            else
            {
                // 需要清理无效的数据
                FileStream stream = null;
                BinaryWriter writer = null;
                try
                {
                    // FileMode.Create truncates the file; after merging the buffer, one record per
                    // name is written from the dictionary.
                    stream = new FileStream(string.Format(DOWNLOAD_PATH, mDir, mFileName), FileMode.Create);
                    writer = new BinaryWriter(stream);
                    int count = mTempAssetBundles.Count;
                    for (int ix = 0; ix < count; ix++)
                    {
                        BundleObject bo = mTempAssetBundles[ix];
                        mAssetBundles[bo.Name] = bo;
                    }
                    
                    foreach (var kv in mAssetBundles)
                    {
                        kv.Value.Write(writer);
                    }
                }
                finally
                {
                    stream.Flush();
                    writer.Flush();
                    
                    writer.Close();
                    mTempAssetBundles.Clear();
                    stream.Close();
                    isDirty = false;
                }
            }
        }
    }
    
}



public class BundleObject
{
    private string mName;
    private uint mCrc32;
    
    public BundleObject(string name, uint crc)
    {
        mName = name;
        mCrc32 = crc;
    }
    
    public string Name
    {
        get
        {
            return mName;
        }
        set
        {
            mName = value;
        }
    }
    
    public uint Crc32
    {
        get
        {
            return mCrc32;
        }
        set
        {
            mCrc32 = value;
        }
    }
    
    /// <summary>
    /// BinaryWriter stores the string length-prefixed in UTF-8, then four little-endian bytes of
    /// CRC, so "a.du" takes 1 + 4 + 4 = 9 bytes; Read must use the same order.
    /// </summary>
    public void Write(BinaryWriter bw)
    {
        bw.Write(mName);
        bw.Write(mCrc32);
    }
        
    public static BundleObject Read(BinaryReader br)
    {
        string name = br.ReadString();
        uint crc = br.ReadUInt32();
        return new BundleObject(name, crc);
    }
}
