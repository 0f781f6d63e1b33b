/*
 * Keeps the list of server ids saved for the current uid in PlayerPrefs, under "SELECT_SERVER_"
 * plus that uid, as one comma-separated string. The lazily created singleton loads that string
 * once in its constructor. Add and Remove change the in-memory list and rewrite the whole string.
 * The static G helpers take the singleton, apply one change and call Destroy, which clears the
 * cached instance so the next Instance access reloads from PlayerPrefs.
 */
using AldaRix.GameFramework.Logic;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 存储本机已登录角色信息数据
/// </summary>
public class ServerRoleInfo
{
    private string saveKey;
    private List<string> listSaveServerIds;

    private static ServerRoleInfo _instance;
    
    private ServerRoleInfo()
    {
        // The uid comes from Super.GetXapParamByName and is part of the key, so different uids
        // keep separate lists.
        string uid = Super.GetXapParamByName("uid", string.Empty);
        this.saveKey = string.Format("SELECT_SERVER_{0}", uid);

        this.listSaveServerIds = new List<string>();
        string result = PlayerPrefs.GetString(saveKey, string.Empty);
        // A stored "12,40" loads as the list ["12","40"], and an absent key leaves the list empty.
        if (!string.IsNullOrEmpty(result))
        {
            string[] aryResult = result.Split(',');
            if (aryResult != null && aryResult.Length > 0)
            {
                for (int i = 0; i < aryResult.Length; i++)
                {
                    this.listSaveServerIds.Add(aryResult[i]);
                }
            }
        }
    }

    public static ServerRoleInfo Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ServerRoleInfo();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 查询本机服务器角色信息
    /// </summary>
    public bool RmsIsHaveServerData(int serverId)
    {
        if (this.listSaveServerIds == null || this.listSaveServerIds.Count == 0)
        {
            return false;
        }

        // Ids are kept and compared as strings, so 40 matches the stored entry "40".
        string strServerId = serverId.ToString();
        for (int i = 0; i < this.listSaveServerIds.Count; i++)
        {
            if (this.listSaveServerIds[i] == strServerId)
            {
                return true;
            }
        }

        return false;
    }

    public void AddRoleInfoToRms(int serverId)
    {
        // A duplicate id returns before anything is written.
        if (this.RmsIsHaveServerData(serverId))
        {
            return;
        }

        this.listSaveServerIds.Add(serverId.ToString());
        
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Commas go only between entries: ["12"] plus 40 is saved as "12,40".
        for (int i = 0; i < this.listSaveServerIds.Count; i++)
        {
            sb.Append(this.listSaveServerIds[i]);
            if (i != this.listSaveServerIds.Count - 1)
            {
                sb.Append(",");
            }
        }
        string resultStr = sb.ToString();
        MUDebug.LogError(string.Format("ServerRoleInfo->AddRoleInfoToRms-> saveKey:{0}  resultStr:{1}",this.saveKey,resultStr));
        PlayerPrefs.SetString(this.saveKey, resultStr);
        PlayerPrefs.Save();
    }
    public void RemoveRoleInfoFromRms(int serverId)
    {
        if (!this.RmsIsHaveServerData(serverId))
        {
            return;
        }

         string strServerId = serverId.ToString();
         // Only the first matching entry is removed. Removing the last id saves an empty string
         // rather than deleting the key.
         for (int i = 0; i < this.listSaveServerIds.Count; i++)
         {
             if (this.listSaveServerIds[i] == strServerId)
             {
                 this.listSaveServerIds.RemoveAt(i);
                 break;
             }
         }

        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i = 0; i < this.listSaveServerIds.Count; i++)
        {
            sb.Append(this.listSaveServerIds[i]);
            if (i != this.listSaveServerIds.Count - 1)
            {
                sb.Append(",");
            }
        }
        string resultStr = sb.ToString();
        MUDebug.LogError(string.Format("ServerRoleInfo->RemoveRoleInfoFromRms-> saveKey:{0}  resultStr:{1} removeServerId:{2}", this.saveKey, resultStr,serverId));
        PlayerPrefs.SetString(this.saveKey, resultStr);
        PlayerPrefs.Save();
    }

    public void Destroy()
    {
        // After this, Instance builds a fresh object from PlayerPrefs. This object's list is null,
        // so RmsIsHaveServerData on it returns false.
        _instance = null;
        this.saveKey = null;
        if (this.listSaveServerIds != null)
        {
            this.listSaveServerIds.Clear();
            this.listSaveServerIds = null;
        }
    }

    /// <summary>
    /// 初始化当前记录登录的角色信息
    /// </summary>
    public static void GAddRoleInfoToRms(int serverId)
    {
        ServerRoleInfo instance = ServerRoleInfo.Instance;
        instance.AddRoleInfoToRms(serverId);
        instance.Destroy();
        instance = null;
    }
    public static void GRemoveRoleInfoFromRms(int serverId)
    {
        ServerRoleInfo instance = ServerRoleInfo.Instance;
        instance.RemoveRoleInfoFromRms(serverId);
        instance.Destroy();
        instance = null;
    }
}
