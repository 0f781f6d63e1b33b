/*
 * Holds one day-indexed reward row. CopyFrom reads the base fields first and then this row's
 * attributes. Pos and Angle are stored as raw strings, and PosVec and AngleVec re-parse them into
 * Vector3 on every read. The static helpers look rows up through
 * ConfigVO<NineDayAwardVO>.Instance.
 */
using Mellalia.Xml;
using AldaRix.GameEngine.Logic;
using UnityEngine;
using System;
using AldaRix.Common;


public class NineDayAwardVO : TableVO
{

    /// <summary>
    /// 第几天，签到领取奖励
    /// </summary>
    public int Day;
    public int BaoGuoIcon;
    /// <summary>
    /// 物品ID
    /// </summary>
    public string GoodsID;
    /// <summary>
    /// 开箱底光图
    /// </summary>
    public string KaiXiangIcon;
    /// <summary>
    /// 主节面图
    /// </summary>
    public int ZhuJieMianIcon;
    /// <summary>
    /// 本月的总共天数
    /// </summary>
    public int TotalDay;

    public string Pos;
    public Vector3 PosVec
    {
        get
        {
            // Parses "x,y,z"; for example, "1,2,3" gives (1,2,3). A null or empty Pos returns
            // Vector3.zero. With fewer than three elements the index error is caught and
            // Vector3.zero is returned as well.
            try
            {
                if (!string.IsNullOrEmpty(this.Pos))
                {

                    string[] t = Pos.Split(',');

                    float x = Global.SafeConvertToFloat(t[0]);
                    float y = Global.SafeConvertToFloat(t[1]);
                    float z = Global.SafeConvertToFloat(t[2]);

                    return new Vector3(x, y, z);
                }
            }
            catch (Exception)
            {

            }

            return Vector3.zero;
        }
    }
    public string Angle;

    public Vector3 AngleVec
    {
        // Follows the same rules as PosVec, applied to Angle: "x,y,z" becomes a vector, and empty
        // or short input yields Vector3.zero.
        get
        {
            try
            {
                if (!string.IsNullOrEmpty(this.Angle))
                {
                    string[] t = Angle.Split(',');

                    float x = Global.SafeConvertToFloat(t[0]);
                    float y = Global.SafeConvertToFloat(t[1]);
                    float z = Global.SafeConvertToFloat(t[2]);

                    return new Vector3(x, y, z);
                }
            }
            catch (Exception)
            {

            }

            return Vector3.zero;
        }
    }
    public int Scale;

    public override void CopyFrom(XElement xml)
    {
        // Base fields are read before this type's own attributes.
        base.CopyFrom(xml);
        xml.ParseInt("Day", ref Day);
        xml.ParseInt("BaoGuoIcon", ref BaoGuoIcon);
        xml.ParseStr("GoodsID", ref GoodsID);
        xml.ParseStr("KaiXiangIcon", ref KaiXiangIcon);
        xml.ParseInt("ZhuJieMianIcon", ref ZhuJieMianIcon);
        xml.ParseInt("TotalDay", ref TotalDay);
        xml.ParseStr("Pos", ref this.Pos);
        xml.ParseStr("Angle", ref this.Angle);
        xml.ParseInt("Scale", ref this.Scale);
    }

    public static NineDayAwardVO GetDataByID(int id)
    {
        return ConfigVO<NineDayAwardVO>.Instance.GetData(id);
    }

    public static DictionaryView<int, NineDayAwardVO>.Enumerator GetEnumrator()
    {

        // Enumerates the dictionary returned by GetData(), so callers walk every row of the table.
        return ConfigVO<NineDayAwardVO>.Instance.GetData().GetEnumerator();
    }
}
