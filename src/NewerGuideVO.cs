/*
 * Holds one guide-table row and fills it from an XML element in CopyFrom. Plain attributes map
 * straight onto fields, and FunctionName and GuideText are swapped for their localized text.
 * Several attributes are comma-separated lists that are split and unpacked into finger direction
 * and scale, model position, finger position, model rotation and scale, picture point, skip
 * position, offset and mask bounds. PrevID and NextID link rows to other rows by ID. IsStrongGuide
 * reports whether GuideType is 2.
 */
using System;
using UnityEngine;
using Mellalia.Xml;

/// <summary>
/// 新手指引配置
/// </summary>
public class NewerGuideVO : TableVO
{
    /// <summary>
    /// 功能ID
    /// </summary>
	public int FunctionID;
    /// <summary>
    /// 系统新手指引还是功能界面指引
    /// </summary>
    public int GuideType;
    /// <summary>
    /// 功能名称
    /// </summary>
	public string FunctionName = string.Empty;
    /// <summary>
    /// 会对应配置这个职业字段，如果是所有职业都有，那么配置为-1
    /// </summary>
	public int Occupation = -1;
    /// <summary>
    /// VIP等级
    /// </summary>
	public int MeiJuZhi = -1;
    /// <summary>
    /// 触发引导时间的条件
    /// </summary>
    public int TriggerCondition;
    /// <summary>
    /// 对应时间条件的参数，条件数量1：像如果在某个功能点通关n次才开启功能，#currNum|n；
    /// n情况至少2：像如果在某个功能点通关n次才开启功能，且主控等级达m才开启，#currNum|n|RoleLevel|m；
    /// </summary>
    public string TimeParameters = string.Empty;
    /// <summary>
    /// 该引导每一步要播的动画（已播过的就不播了）
    /// </summary>
    public string NeedDongHua = string.Empty;
    /// <summary>
    /// 首次打开界面的动画（不参照某步骤值）
    /// </summary>
    public int DongHuaName;
    /// <summary>
    /// 引导的步骤序列
    /// </summary>
	public int GuideStep = -1;
    /// <summary>
    /// 该步引导对应显示的功能按钮
    /// </summary>
    public string ButtonName = string.Empty;
    /// <summary>
    /// 按钮上显示的特效
    /// </summary>
    public string TeXiaoName = string.Empty;
    /// <summary>
    /// 特效缩放大小
    /// </summary>
    public float TeXiaoSize;
    /// <summary>
    /// 指引箭头特效名称
    /// </summary>
    public string FingerTeXiaoName = string.Empty;
    /// <summary>
    /// 手指指引的方向,0向右，1向下，2向左，3向上，4不显示手指
    /// </summary>
    public int FingerTowards;
    /// <summary>
    /// 延时x秒执行，此项参数可配exce指令,如:exce($$MainTaskUI_OnOpenUI,0)或exce($$MainTaskUI_OnOpenUI,1)
    /// </summary>
    public float TimeDelay;
    /// <summary>
    /// 引导条件类型
    /// </summary>
    public int LimitType;
    /// <summary>
    /// 上一步ID（上一个引导配置的ID）
    /// </summary>
	public int PrevID;
    /// <summary>
    /// 下一步ID（下一个引导配置的ID）
    /// </summary>
	public int NextID;
    /// <summary>
    /// 3DUI模型的ID
    /// </summary>
	public int ModelID;
    /// <summary>
    /// 3DUI旋转和缩放
    /// </summary>
    public int RotationY;
    /// <summary>
    /// Filled from the first element of the ModelCanShu attribute; RotationY takes the second.
    /// </summary>
    public float ScalSize;
    /// <summary>
    /// 3DUI的坐标
    /// </summary>
    public Vector2 ModelPos = default(Vector2);
    /// <summary>
    /// 手指坐标
    /// </summary>
    public Vector3 FingerPos = default(Vector3);
    /// <summary>
    /// 手指显示的缩放默认1
    /// </summary>
    public float FingerScal = -1;
    /// <summary>
    /// 对话框中的图片坐标
    /// </summary>
    public Vector2 PicPoint = default(Vector2);
    /// <summary>
    /// 对话框显示的人物头像
    /// </summary>
    public string TouXiang = string.Empty;
    /// <summary>
    /// 对话框中的文本
    /// </summary>
    public string GuideText = string.Empty;
    /// <summary>
    /// 跳过引导后的玩家坐标数据
    /// </summary>
    public Vector3 SkipPos = default(Vector3);

    /// <summary>
    /// Filled from the first two elements of the Offset attribute; later elements of that same
    /// attribute fill MaskBound.
    /// </summary>
    public Vector2 Offset = default(Vector2);

    /// <summary>
    /// Its center comes from Offset elements 2 and 3 and its size from elements 4 and 5, each with
    /// z left at 0.
    /// </summary>
    public Bounds MaskBound = default(Bounds);

    /// <summary>
    /// Kept as the raw attribute string; CopyFrom does not split or convert it.
    /// </summary>
    public string ExtData = string.Empty;

    public string VoiceEffect = string.Empty;

    public override void CopyFrom(XElement xml)
    {
        // base.CopyFrom is not called; ID is read directly from the "ID" attribute.
        xml.ParseInt("ID", ref ID);
        xml.ParseInt("FunctionID", ref FunctionID);
        xml.ParseStr("FunctionName", ref FunctionName);
        // The raw attribute value is used as a localization key and the field is overwritten with
        // the result.
        FunctionName = TMLocalization.Get(FunctionName);

        xml.ParseInt("Occupation", ref Occupation);
        xml.ParseInt("MeiJuZhi", ref MeiJuZhi);
        xml.ParseInt("GuideType", ref GuideType);
        xml.ParseInt("TriggerCondition", ref TriggerCondition);
        xml.ParseStr("TimeParameters", ref TimeParameters);
        xml.ParseStr("NeedDongHua", ref NeedDongHua);
        xml.ParseInt("DongHuaName", ref DongHuaName);
        xml.ParseInt("GuideStep", ref GuideStep);
        xml.ParseStr("ButtonName", ref ButtonName);
        xml.ParseStr("TeXiaoName", ref TeXiaoName);
        xml.ParseFloat("TeXiaoSize", ref TeXiaoSize);
        xml.ParseStr("FingerTeXiaoName", ref FingerTeXiaoName);
        xml.ParseFloat("TimeDelay", ref TimeDelay);
        xml.ParseStr("VoiceEffect", ref VoiceEffect);
        xml.ParseInt("LimitType",ref LimitType);
        #region FingerTowards
        // FingerTowards holds "direction" or "direction,scale". For example, "1,0.8" gives
        // FingerTowards 1 and FingerScal 0.8. A single value such as "2" sets only the direction,
        // and FingerScal keeps its initial -1.
        string a = string.Empty;
        xml.ParseStr("FingerTowards", ref a);
        if (a.Split(',').Length > 1)
        {
            FingerTowards = AldaRix.GameEngine.Logic.Global.SafeConvertToInt32(a.Split(',')[0]);
            FingerScal = AldaRix.GameEngine.Logic.Global.SafeConvertToFloat(a.Split(',')[1]);
        }
        else
        {
            FingerTowards = AldaRix.GameEngine.Logic.Global.SafeConvertToInt32(a.Split(',')[0]);
        }
        #endregion
        xml.ParseStr("GuideText", ref GuideText);
        GuideText = TMLocalization.Get(GuideText);

        xml.ParseInt("PrevID", ref PrevID);
        xml.ParseInt("NextID", ref NextID);
        xml.ParseInt("ModelID", ref ModelID);
        // xBuff is shared by several attributes below and is reset to empty before each later
        // read.
        string xBuff = string.Empty;

        #region ModelPos
        xml.ParseStr("ModelPos", ref xBuff);
        if (xBuff.Split(',').Length > 1)
        {
            // Both elements go through the Int32 converter, unlike the float conversions used for
            // the other positions, before being stored in the float vector.
            ModelPos = new Vector2(AldaRix.GameEngine.Logic.Global.SafeConvertToInt32(xBuff.Split(',')[0]), AldaRix.GameEngine.Logic.Global.SafeConvertToInt32(xBuff.Split(',')[1]));
        }
        #endregion

        #region FingerPos
        string b = string.Empty;
        xml.ParseStr("FingerPos", ref b);
        if (b.Split(',').Length > 1)
        {
            // Only the first two elements are read; z is fixed at -600.
            FingerPos = new Vector3(AldaRix.GameEngine.Logic.Global.SafeConvertToFloat(b.Split(',')[0]), AldaRix.GameEngine.Logic.Global.SafeConvertToFloat(b.Split(',')[1]), -600);
        }
        #endregion

        #region ModelCanShu
        xBuff = string.Empty;
        xml.ParseStr("ModelCanShu", ref xBuff);
        if (xBuff.Split(',').Length > 1)
        {
            // Element order is scale first, then rotation. For example, "1.2,180" gives ScalSize
            // 1.2 and RotationY 180. A single value leaves both fields at their defaults.
            RotationY = AldaRix.GameEngine.Logic.Global.SafeConvertToInt32(xBuff.Split(',')[1]);
            ScalSize = AldaRix.GameEngine.Logic.Global.SafeConvertToFloat(xBuff.Split(',')[0]);
        }
        #endregion

        xml.ParseStr("TouXiang", ref TouXiang);

        xml.ParseStr("ExtData", ref ExtData);
        #region PicPoint
        xBuff = string.Empty;
        xml.ParseStr("PicPoint", ref xBuff);
        if (xBuff.Split(',').Length > 1)
        {
            PicPoint = new Vector2(AldaRix.GameEngine.Logic.Global.SafeConvertToFloat(xBuff.Split(',')[0]), AldaRix.GameEngine.Logic.Global.SafeConvertToFloat(xBuff.Split(',')[1]));
        }
        #endregion

        #region SkipPos
        xBuff = string.Empty;
        xml.ParseStr("SkipPos", ref xBuff);
        if (xBuff.Split(',').Length > 1)
        {
            // Three cases: "x,y" gives (x, y, -1); exactly "-1" gives (-1, -1, -1); anything else,
            // including an empty string, gives the zero vector.
            SkipPos = new Vector3(AldaRix.GameEngine.Logic.Global.SafeConvertToFloat(xBuff.Split(',')[0]), AldaRix.GameEngine.Logic.Global.SafeConvertToFloat(xBuff.Split(',')[1]), -1);
        }
        else if (xBuff == "-1")
        {
            SkipPos = new Vector3(-1, -1, -1);
        }
        else
        {
            SkipPos = new Vector3(0, 0, 0);
        }
        #endregion

        xBuff = string.Empty;
        xml.ParseStr("Offset", ref xBuff);
        // Offset holds up to six numbers. For example, "10,20,0,0,300,200" gives Offset (10,20),
        // MaskBound center (0,0,0) and size (300,200,0). With four or five elements only the
        // center is set, and with two or three only Offset is set.
        if (xBuff.Split(',').Length > 1)
        {
            Offset = new Vector2(AldaRix.GameEngine.Logic.Global.SafeConvertToFloat(xBuff.Split(',')[0]), AldaRix.GameEngine.Logic.Global.SafeConvertToFloat(xBuff.Split(',')[1]));
            if (xBuff.Split(',').Length > 3)
            {
                MaskBound.center = new Vector3(AldaRix.GameEngine.Logic.Global.SafeConvertToFloat(xBuff.Split(',')[2]), AldaRix.GameEngine.Logic.Global.SafeConvertToFloat(xBuff.Split(',')[3]));
                if (xBuff.Split(',').Length > 5)
                {
                    MaskBound.size = new Vector3(AldaRix.GameEngine.Logic.Global.SafeConvertToFloat(xBuff.Split(',')[4]), AldaRix.GameEngine.Logic.Global.SafeConvertToFloat(xBuff.Split(',')[5]));
                }
            }
        }
    }

    public bool IsStrongGuide()
    {
        // Only GuideType 2 counts as a strong guide; every other value returns false.
        if (this.GuideType == 2)

        {
            return true;
        }
        return false;
    }
}
