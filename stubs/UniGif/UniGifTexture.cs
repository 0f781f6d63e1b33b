// Stand-in for the UniGif add-on's UniGifTexture: plays a GIF on a UITexture. The GIF is read for its
// size and its frames' delays; the texture gets a blank image of that size, and the frames advance by
// their delays (nothing is drawn) until Stop.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UniGifTexture : MonoBehaviour
{
    public UITexture rawImage;

    private int m_Width;
    private int m_Height;
    private List<float> m_Delays = new List<float>();
    private int m_Frame;
    [System.NonSerialized]
    private bool m_Playing;

    /// <summary>
    /// Reads the GIF and shows it; with autoPlay its frames then run in a loop.
    /// </summary>
    public IEnumerator SetGifFromBytesCoroutine(byte[] gifBytes, bool autoPlay = false)
    {
        m_Playing = false;
        if (!ReadGif(gifBytes))
        {
            Debug.LogError("UniGifTexture: not a GIF image");
            yield break;
        }
        if (rawImage != null)
        {
            rawImage.mainTexture = new Texture2D(m_Width, m_Height);
        }
        m_Frame = 0;
        if (!autoPlay || m_Delays.Count < 2)
        {
            yield break;
        }
        m_Playing = true;
        while (m_Playing)
        {
            yield return new WaitForSeconds(m_Delays[m_Frame]);
            m_Frame = (m_Frame + 1) % m_Delays.Count;
        }
    }

    public void Stop()
    {
        m_Playing = false;
    }

    /// <summary>
    /// Reads the screen size and, block by block, the delay of each frame (hundredths of a second).
    /// </summary>
    private bool ReadGif(byte[] b)
    {
        m_Delays.Clear();
        if (b == null || b.Length < 13 || b[0] != 'G' || b[1] != 'I' || b[2] != 'F')
        {
            return false;
        }
        m_Width = b[6] | (b[7] << 8);
        m_Height = b[8] | (b[9] << 8);
        int pos = 13;
        if ((b[10] & 0x80) != 0)
        {
            pos += 3 * (1 << ((b[10] & 0x07) + 1));
        }
        float delay = 0.1f;
        while (pos < b.Length)
        {
            byte block = b[pos++];
            if (block == 0x3B)
            {
                break;
            }
            if (block == 0x21)
            {
                if (pos >= b.Length)
                {
                    break;
                }
                byte label = b[pos++];
                if (label == 0xF9 && pos + 4 < b.Length)
                {
                    int hundredths = b[pos + 2] | (b[pos + 3] << 8);
                    delay = hundredths > 0 ? hundredths / 100f : 0.1f;
                }
                pos = SkipSubBlocks(b, pos);
            }
            else if (block == 0x2C)
            {
                if (pos + 9 > b.Length)
                {
                    break;
                }
                byte packed = b[pos + 8];
                pos += 9;
                if ((packed & 0x80) != 0)
                {
                    pos += 3 * (1 << ((packed & 0x07) + 1));
                }
                pos++;
                pos = SkipSubBlocks(b, pos);
                m_Delays.Add(delay);
                delay = 0.1f;
            }
            else
            {
                break;
            }
        }
        return m_Width > 0 && m_Height > 0;
    }

    private static int SkipSubBlocks(byte[] b, int pos)
    {
        while (pos < b.Length)
        {
            int size = b[pos++];
            if (size == 0)
            {
                break;
            }
            pos += size;
        }
        return pos;
    }
}
