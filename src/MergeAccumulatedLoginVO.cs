using Mellalia.Xml;

/// <summary>
/// 配置表的一行（按 ID 查）
/// </summary>
public class MergeAccumulatedLoginVO : TableVO
{
}
