/// <summary>
/// 角色名的校验码: 标准 CRC32 (多项式 0xEDB88320). update 可以分几次加入数据, getValue 得到结果.
/// </summary>
public class CRCGetName
{
    /// <summary>
    /// Built once by the first instance and shared by all later ones.
    /// </summary>
    private static uint[] s_Table;

    /// <summary>
    /// Starts at all ones and is never reset, so one instance covers one input fed through any
    /// number of update calls.
    /// </summary>
    private uint m_Crc = 0xFFFFFFFF;

    public CRCGetName()
    {
        if (null == s_Table)
        {
            uint[] table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int k = 0; k < 8; k++)
                {
                    // Each table entry is its byte shifted right eight times, XORing the
                    // polynomial whenever the low bit was set.
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                }
                table[i] = c;
            }
            s_Table = table;
        }
    }

    public void update(byte[] data)
    {
        if (null == data)
        {
            return;
        }
        for (int i = 0; i < data.Length; i++)
        {
            // Folds in one byte: the low eight bits pick the table entry, and the rest of the
            // register shifts down.
            m_Crc = s_Table[(m_Crc ^ data[i]) & 0xFF] ^ (m_Crc >> 8);
        }
    }

    public int getValue()
    {
        // The final inversion is returned as a signed int, so results at or above 0x80000000 come
        // out negative; for example, the bytes of "123456789" give 0xCBF43926, a negative int.
        return (int)(m_Crc ^ 0xFFFFFFFF);
    }
}
