/*
 * Reads values back in exactly the order ConfigStreamWriter wrote them. There are no field tags or
 * markers, so each read must match the corresponding write or every later value is misread.
 */
using System.IO;
using System.Text;

/// <summary>
/// 读取导出后的二进制配置流（ConfigStreamWriter 写出的格式）：
/// int 为 4 字节小端；字符串为 UTF-8 长度前缀，-1 为 null；数组为长度 + 元素，-1 为 null。
/// </summary>
public class ConfigStreamReader
{
    private BinaryReader m_Reader;

    public ConfigStreamReader(Stream stream)
    {
        m_Reader = new BinaryReader(stream, Encoding.UTF8);
    }

    public int ReadInt()
    {
        return m_Reader.ReadInt32();
    }

    /// <summary>
    /// intern 为 true 时放进字符串池（重复很多的键、标记）
    /// </summary>
    public string ReadString(bool intern)
    {
        // A length of -1 (the writer's null marker) yields null. Any other length reads that many
        // raw UTF-8 bytes, so an empty string round-trips as length 0 and stays distinct from
        // null.
        int length = m_Reader.ReadInt32();
        if (length < 0)
        {
            return null;
        }

        string str = Encoding.UTF8.GetString(m_Reader.ReadBytes(length));
        return intern ? string.Intern(str) : str;
    }

    public int[] ReadIntArray()
    {
        int count = m_Reader.ReadInt32();
        if (count < 0)
        {
            return null;
        }

        // A count of 0 gives an empty array, which is different from the null that -1 stands for.
        int[] values = new int[count];
        for (int i = 0; i < count; i++)
        {
            values[i] = m_Reader.ReadInt32();
        }

        return values;
    }

    public float[] ReadFloatArray()
    {
        int count = m_Reader.ReadInt32();
        if (count < 0)
        {
            return null;
        }

        float[] values = new float[count];
        for (int i = 0; i < count; i++)
        {
            values[i] = m_Reader.ReadSingle();
        }

        return values;
    }
}
