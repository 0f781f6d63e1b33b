/*
 * Holds one buff's configuration and keeps a static table of every loaded buff, keyed by BuffID *
 * 1000 + BuffLevel. PreLoadConfig reads a record count from a config stream, builds each entry
 * through ReadStream, and stores it under that key. The GetBuffInfoVO overloads and the ID
 * property use the same formula, so a key built anywhere matches the stored one. WriteStream and
 * ReadStream must keep the same field order, since the stream carries no field names.
 */
using System;
using System.Collections.Generic;
using System.Text;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using Server.Tools;
using AldaRix.GameEngine.Network;

using Server;
using Server.Protocol;
using Server.Data;


[Serializable]
public class BuffInfoVO
{
    /// <summary>
    /// buff编号
    /// </summary>
    public int BuffID;
    /// <summary>
    /// buff等级
    /// </summary>
    public int BuffLevel;
    /// <summary>
    /// 名称
    /// </summary>
    public string BuffName;
    /// <summary>
    /// 描述
    /// </summary>
    public string BuffTooltips;
    /// <summary>
    /// 图标
    /// </summary>
    public int BuffIcon;
    /// <summary>
    /// 最大叠加数
    /// </summary>
    public int MaxLayer;
    /// <summary>
    /// 是否可以移除
    /// </summary>
    public string flags;
    /// <summary>
    /// 增强效果ID
    /// </summary>
    public int DecorationID;
    /// <summary>
    /// 增强属性,该属性标记影响的Trigger的值
    /// //0为血量百分比（不需VALUE）
    /// //1为攻击力增加(+VALUE)百分比
    /// //2为攻击力最大值增加(+VALUE)百分比
    /// //3为攻击最小增加(+VALUE)百分比
    /// //4受到的伤害减少(+VALUE)百分比
    /// //5恢复速度(VALUE为1~100 恢复效果为VALUE/100)
    /// //6基础经验+万分比
    /// //7经验加成基础上+万分比
    /// //8宠物攻击速度 乘以万分比
    /// //9 物理加攻击 +VALUE百分比 
    /// //10魔法加攻击 +VALUE百分比 
    /// //11道禅加攻击 +VALUE百分比 
    /// //12增加防御力百分比+VALUE
    /// //13增加道术防御百分比+VALUE
    /// //14增加魔防百分比+VALUE
    /// //15增加禅定防御百分比+VALUE
    /// //16增加命中百分比+VALUE
    /// //17增加闪避百分比+VALUE
    /// //18减少技能CD[+VALUE百分比，可为负数]
    /// //19物理伤害  不影响PVE BOOS 怪物玩家
    /// //20法术伤害
    /// //21道术伤害
    /// 	
    /// 	
    /// </summary>
    
    private int[] extraProperties;

    /// <summary>
    /// 增强属性对应的值
    /// </summary>
    private float[] extraPropValues;


    [NonSerialized]
    public Dictionary<int,float> ExtProPertyDict = new Dictionary<int, float>();

    /// <summary>
    /// 持续时长
    /// </summary>
    public int Duration;

    /// <summary>
    /// 免疫目标状态
    /// </summary>
    public string ImmuStatus;
    /// <summary>
    /// 目标状态
    /// </summary>
    public int BuffStatus;

    public BuffInfoVO()
    {

    }



    #region 以下代码集中管理buff配置读取存储


    /// <summary>
    /// Shared by all instances and filled only by PreLoadConfig, so lookups return null until it
    /// has run.
    /// </summary>
    private static DictionaryView<int, BuffInfoVO> buffInfoDatas = new DictionaryView<int, BuffInfoVO>();


    /// <summary>
    /// 读取配置文件
    /// </summary>
    public static void PreLoadConfig(ConfigStreamReader stream)
    {
        // The table is emptied only when the config data is marked dirty. Otherwise a reload adds
        // to the existing entries, and records whose key is already present are rejected below.
        if (XmlDataManager.isDirty)
        {
            buffInfoDatas.Clear();
        }

        int num = stream.ReadInt();
        for (int i = 0; i < num; i++)
        {
            BuffInfoVO data = new BuffInfoVO();
            data.ReadStream(stream);
            // Example: BuffID 205 at level 3 gives key 205003. Keys stay distinct only while
            // levels lie in 0 to 999, because level 1000 of buff 1 equals level 0 of buff 2.
            var key = (data.BuffID * 1000 + data.BuffLevel);

            // On a duplicate key the first record loaded is kept, and the later one is logged and
            // dropped.
            if (buffInfoDatas.ContainsKey(key))
            {
                StringBuilder sb = new StringBuilder();
                // Buff配表错误：ID:
                sb.Append(TMLocalization.Get("STR_PEIBIAOCUOWU144"));
                sb.Append(data.BuffID);
                sb.Append(" Level:");
                sb.Append(data.BuffLevel);
                MUDebug.LogError(sb.ToString());

                continue;
            }

            buffInfoDatas.Add(key, data);
        }

    }

    /// <summary>
    /// 根据BuffData获取其对应的配置项
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static BuffInfoVO GetBuffInfoVO(BuffData data)
    {
        BuffInfoVO value = null;
        // Returns null when no buff with that ID and level is loaded.
        buffInfoDatas.TryGetValue(data.BuffID * 1000 + data.BuffLevel, out value);
        return value;
    }

    /// <summary>
    /// 根据BuffId获取其对应的配置项
    /// </summary>
    /// <param name="BuffID"></param>
    /// <returns></returns>
    public static BuffInfoVO GetBuffInfoVO(int BuffID, int level = 1)
    {
        BuffInfoVO value = null;
        // Level defaults to 1, so GetBuffInfoVO(205) finds key 205001.
        buffInfoDatas.TryGetValue(BuffID * 1000 + level, out value);
        return value;
    }

    #endregion


    /// <summary>
    /// ID作为索引
    /// </summary>
    public int ID
    {
        get
        {
            return (BuffID * 1000 + BuffLevel);
        }
    }
 
    /// <summary>
    /// Writes fields in the exact order ReadStream consumes them; changing only one of the two
    /// orders breaks reading of existing streams.
    /// </summary>
    public void WriteStream(ConfigStreamWriter writer)
    {
        writer.WriteInt(BuffID);
        writer.WriteInt(BuffLevel);
        writer.WriteString(BuffName);
        writer.WriteString(BuffTooltips);
        writer.WriteInt(BuffIcon);
        writer.WriteInt(MaxLayer);
        writer.WriteString(flags);
        writer.WriteInt(DecorationID);
        writer.WriteIntArray(extraProperties);
        writer.WriteFloatArray(extraPropValues);
        writer.WriteInt(Duration);
        writer.WriteString(ImmuStatus);
        writer.WriteInt(BuffStatus);

    }

    public void ReadStream(ConfigStreamReader reader)
    {
        BuffID = reader.ReadInt();
        BuffLevel = reader.ReadInt();
        // Name and tooltip are stored as localization keys and are replaced by their localized
        // text while reading.
        BuffName = TMLocalization.Get(reader.ReadString(true));
        BuffTooltips = TMLocalization.Get(reader.ReadString(true));
        BuffIcon = reader.ReadInt();
        MaxLayer = reader.ReadInt();
        flags = reader.ReadString(true);
        DecorationID = reader.ReadInt();
        int[] props = reader.ReadIntArray();
        float[] values = reader.ReadFloatArray();
        // The two arrays are paired by index into ExtProPertyDict; for example [1, 4] and [10, 5]
        // map 1 to 10 and 4 to 5. If either array is null or their lengths differ, no entries are
        // added, and a repeated property ID keeps its last value.
        if (props != null && values != null && props.Length == values.Length)
        {
            for (int i = 0; i < props.Length; i++)
            {
                ExtProPertyDict[props[i]] = values[i];
            }
        }
        Duration = reader.ReadInt();
        ImmuStatus=reader.ReadString(true);
        // A stored "0" means no immunity, so it becomes null and callers need only test for null.
        if (ImmuStatus == "0")
        {
            ImmuStatus = null;
        }

        BuffStatus = reader.ReadInt();
    }

    /// <summary>
    /// 是否可顶身
    /// </summary>
    public bool DingShen
    {
        get
        {
            // True only when BuffStatus is 2.
            return BuffStatus == 2;
        }
    }

    /// <summary>
    /// 是否可晕眩
    /// </summary>
    public bool XuanYun
    {
        get
        {
            // True only when BuffStatus is 1, so this flag and DingShen never hold at the same
            // time.
            return BuffStatus == 1;
        }
    }

}
