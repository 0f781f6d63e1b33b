/*
 * Keeps a double only as its bit pattern XORed with a random per-instance mask, and undoes the XOR
 * on every read. The plain bits are never stored in a field.
 */
using System;

/// <summary>
/// 不以原样留在内存里的 double：存的是与本实例随机掩码异或后的位，读时还原
/// </summary>
public class MemSafeDouble
{
    private static Random s_Random = new Random();

    private long m_Mask;
    private long m_Bits;

    public MemSafeDouble(double value)
    {
        lock (s_Random)
        {
            // Two Next calls fill the high and low 32 bits. Next is never negative, so bit 63 of
            // the mask is always 0.
            m_Mask = ((long)s_Random.Next() << 32) | (uint)s_Random.Next();
        }

        Value = value;
    }

    public double Value
    {
        get { return BitConverter.Int64BitsToDouble(m_Bits ^ m_Mask); }
        set { m_Bits = BitConverter.DoubleToInt64Bits(value) ^ m_Mask; }
    }
}
