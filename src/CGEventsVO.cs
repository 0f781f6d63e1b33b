using Mellalia.Xml;

/// <summary>
/// Row of the cutscene table, read from XML.
/// </summary>
public class CGEventsVO : TableVO
{
    /// <summary>
    ///     剧情类型：
    ///    0：选择职业时使用的动画
    ///    1：选职业时的剧情动画，对应下一个剧情
    ///    2：绕光圈的cg动画
    ///    3：副本变好过场cg动画
    ///    4：怪物城攻城战的过场 cg动画
    ///    5：boss城boss苏醒动画
    ///    6：剧情动画出镜服装结束之后店员说话之前；
    ///    7：剧情动画出场服装结束之后镜头收回
    ///    8：选择战士职业时膜拜神像动画（对应上面cfg=0）
    ///    9：战士绕光圈中间riddle问你是谁（对应上面case=2）
    ///    10：战士绕光圈左边的roebuck苏醒
    ///    11：战士绕光圈右边skathis苏醒
    ///    12：战士绕光圈复活半身像前
    ///    13：战士绕光圈复活半身像后
    ///    14：战士绕光圈闪到战士神像
    ///    15：战士神像鹰头打开
    ///    16：战士神像脸复活
    ///    17：战士跳下通往新手村滚石
    ///    18: 战士到达新手村

    /// </summary>
    public int StoryType;
    /// <summary>
    ///     剧情类目录
    /// </summary>
    public int StorySortID;
    /// <summary>
    ///     cg动画资源
    /// </summary>
    public string StoryCgCode;
    public override void CopyFrom(XElement xml)
    {
        xml.ParseInt("ID", ref ID);
        xml.ParseInt("StoryType", ref StoryType);
        // The StoryID column fills StorySortID, and StoryText fills StoryCgCode. The XML names
        // differ from the field names.
        xml.ParseInt("StoryID", ref StorySortID);
        xml.ParseStr("StoryText", ref StoryCgCode);
    }
}
