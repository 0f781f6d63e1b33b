using System;

/// <summary>
/// 场景和配置数据的读取
/// </summary>
public static class Program
{
    /// <summary>
    /// 场景数据按原样交回(不做解密)
    /// </summary>
    public static byte[] DecryptSceneData(byte[] data)
    {
        return data;
    }
}
