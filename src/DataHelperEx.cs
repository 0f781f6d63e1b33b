/*
 * Extension methods that turn protobuf-net message bodies into objects and objects into bytes.
 * Reading never throws: bad ranges and decode errors both come back as default(T).
 */
using System;
using System.IO;
using ProtoBuf;

/// <summary>
/// protobuf-net 的打包与解包：命令的数据体与数据类之间的转换
/// </summary>
public static class DataHelperEx
{
    /// <summary>
    /// 把 bytes 中从 offset 开始的 length 个字节解成 T；长度为 0 是各字段都为默认值的对象；越界或解包失败时返回 default(T)
    /// </summary>
    public static T BytesToObject<T>(this byte[] bytes, int offset, int length)
    {
        // The range is checked before the MemoryStream constructor sees it; offset 10 with length
        // 5 needs at least 15 bytes.
        if (null == bytes || length < 0 || offset < 0 || offset + length > bytes.Length)
        {
            return default(T);
        }

        try
        {
            // The stream covers only this window, so bytes outside it are never decoded.
            using (MemoryStream ms = new MemoryStream(bytes, offset, length))
            {
                return Serializer.Deserialize<T>(ms);
            }
        }
        catch (Exception)
        {
            return default(T);
        }
    }

    /// <summary>
    /// 把对象打包成字节；对象为空时返回空数组
    /// </summary>
    public static byte[] ObjectToBytes<T>(this T instance)
    {
        if (null == instance)
        {
            // A null instance gives zero bytes rather than an exception.
            return new byte[0];
        }

        using (MemoryStream ms = new MemoryStream())
        {
            Serializer.Serialize<T>(ms, instance);
            return ms.ToArray();
        }
    }
}
