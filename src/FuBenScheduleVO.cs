/*
 * Config row for one wave of a dungeon, read from XML. It holds which monsters must die and how
 * many of each, a target point with a radius, and the dungeon and wave it belongs to. Lookups scan
 * the whole ConfigVO table, either for one (FuBenID, WaveNum) pair or for the highest wave of a
 * dungeon.
 */
using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;
using UnityEngine;

public class FuBenScheduleVO : TableVO
{
    public Dictionary<int, int> MonsterDeathCounter;
    public Vector3 Pos;
    public float Radio;
    public int FuBenID;
    public int WaveNum;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);

        // 推进到下一波要杀的怪："怪物ID,数量|怪物ID,数量"
        MonsterDeathCounter = new Dictionary<int, int>();
        // For example, "101,5|102,3" gives {101: 5, 102: 3}. Parts with fewer than two numbers are
        // skipped, and a repeated monster ID keeps its last count.
        string counter = xml.GetAttributeStr("MonsterDeathCounter");
        if (!string.IsNullOrEmpty(counter))
        {
            string[] items = counter.Split('|');
            for (int i = 0; i < items.Length; i++)
            {
                int[] values = XElementExtend.SplitToInts(items[i], ',');
                if (values.Length >= 2)
                {
                    MonsterDeathCounter[values[0]] = values[1];
                }
            }
        }

        // 这一波的目标点："x,y,z"
        float[] pos = new float[3];
        string[] posFields = xml.GetAttributeStr("Pos").Split(',');
        // Fields that are missing or fail to parse stay 0, so "1.5,2" gives (1.5, 2, 0).
        // InvariantCulture keeps '.' as the decimal point in every locale.
        for (int i = 0; i < posFields.Length && i < 3; i++)
        {
            float.TryParse(posFields[i].Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out pos[i]);
        }

        Pos = new Vector3(pos[0], pos[1], pos[2]);
        xml.ParseInt("WaveNum", ref WaveNum);
        xml.ParseInt("FuBenID", ref FuBenID);
        xml.ParseFloat("Radio", ref Radio);
    }

    /// <summary>
    /// 副本 fuBenID 第 waveNum 波的一行，没有时为 null
    /// </summary>
    public static FuBenScheduleVO GetFuBenScheduleVOByFuBenID(int fuBenID, int waveNum)
    {
        ListView<FuBenScheduleVO> dataList = ConfigVO<FuBenScheduleVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            // If a pair appears more than once, the first match in table order wins.
            if (dataList[i].FuBenID == fuBenID && dataList[i].WaveNum == waveNum)
            {
                return dataList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 副本 fuBenID 一共几波，没有配置时为 0
    /// </summary>
    public static int GetMaxWaveNumByID(int fuBenID)
    {
        int maxWave = 0;
        ListView<FuBenScheduleVO> dataList = ConfigVO<FuBenScheduleVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            // Gives the largest WaveNum, not the number of rows: waves 1, 2 and 5 give 5.
            if (dataList[i].FuBenID == fuBenID && dataList[i].WaveNum > maxWave)
            {
                maxWave = dataList[i].WaveNum;
            }
        }

        return maxWave;
    }
}
