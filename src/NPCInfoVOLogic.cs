/// <summary>
/// 按 NPC 编号查 NPC 表
/// </summary>
public static class NPCInfoVOLogic
{
    /// <summary>
    /// NPC 名，没有这个 NPC 时为空串
    /// </summary>
    public static string GetNPCNameByID(int npcID)
    {
        NPCInfoVO vo = ConfigVO<NPCInfoVO>.Instance.GetData(npcID);
        return vo != null && vo.SName != null ? vo.SName : string.Empty;
    }

    /// <summary>
    /// 3D 模型的缩放，没有配置时为 1
    /// </summary>
    public static float GetNPC3DResScaleByID(int npcID)
    {
        NPCInfoVO vo = ConfigVO<NPCInfoVO>.Instance.GetData(npcID);
        return vo != null && vo.Scale > 0 ? vo.Scale : 1f;
    }
}
