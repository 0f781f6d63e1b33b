/*
 * Mirrors ConfigStreamReader: every length or value goes out through BinaryWriter as a
 * little-endian 4-byte int, and -1 in the length slot marks a null string or array.
 */
using System.IO;
using System.Text;

/// <summary>
/// 把配置表写成二进制流，格式见 ConfigStreamReader
/// </summary>
public class ConfigStreamWriter
{
    private BinaryWriter m_Writer;

    public ConfigStreamWriter(Stream stream)
    {
        m_Writer = new BinaryWriter(stream, Encoding.UTF8);
    }

    public void WriteInt(int value)
    {
        m_Writer.Write(value);
    }

    public void WriteString(string value)
    {
        if (value == null)
        {
            m_Writer.Write(-1);
            return;
        }

        // The prefix is the UTF-8 byte count, not the character count; for "ab中" it is 5 against 3
        // characters, and ReadString consumes exactly those 5 bytes.
        byte[] bytes = Encoding.UTF8.GetBytes(value);
        m_Writer.Write(bytes.Length);
        m_Writer.Write(bytes);
    }

    public void WriteIntArray(int[] values)
    {
        if (values == null)
        {
            m_Writer.Write(-1);
            return;
        }

        m_Writer.Write(values.Length);
        for (int i = 0; i < values.Length; i++)
        {
            m_Writer.Write(values[i]);
        }
    }

    public void WriteFloatArray(float[] values)
    {
        if (values == null)
        {
            m_Writer.Write(-1);
            return;
        }

        m_Writer.Write(values.Length);
        for (int i = 0; i < values.Length; i++)
        {
            m_Writer.Write(values[i]);
        }
    }

}
