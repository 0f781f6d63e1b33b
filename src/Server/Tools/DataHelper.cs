/*
 * Converts between protobuf-net objects and byte arrays, and copies byte ranges between arrays.
 * BytesToObject reads a slice of a larger buffer in place, while ObjectToBytes serializes into a
 * growable stream.
 */
using System;
using System.IO;
using ProtoBuf;

namespace Server.Tools
{
    public static class DataHelper
    {
        /// <summary>
        /// 从 copyFrom 的 offsetFrom 处复制 count 个字节到 copyTo 的 offsetTo 处
        /// </summary>
        public static void CopyBytes(byte[] copyTo, int offsetTo, byte[] copyFrom, int offsetFrom, int count)
        {
            Array.Copy(copyFrom, offsetFrom, copyTo, offsetTo, count);
        }

        /// <summary>
        /// 把 bytes 中从 offset 开始的 length 个字节解成 T；长度为 0 是各字段都为默认值的对象；越界或解包失败时返回 default(T)
        /// </summary>
        public static T BytesToObject<T>(byte[] bytes, int offset, int length)
        {
            // A slice past the end is rejected up front: offset 10 with length 5 on a 12-byte
            // array gives 15 > 12, so default(T) comes back instead of an exception.
            if (null == bytes || length < 0 || offset < 0 || offset + length > bytes.Length)
            {
                return default(T);
            }

            try
            {
                // This stream wraps only the given segment of the caller's array, so
                // deserialization cannot read bytes outside it.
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

        public static byte[] ObjectToBytes<T>(T instance)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                Serializer.Serialize<T>(ms, instance);
                // ToArray returns just the written bytes, not the stream's spare buffer capacity.
                return ms.ToArray();
            }
        }
    }
}
