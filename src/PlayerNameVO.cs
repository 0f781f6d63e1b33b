/*
 * Builds random player names from pools of surnames, symbols and given-name fragments.
 * PreLoadConfig reads rows from a config stream into static pools, while CopyFrom and WriteStream
 * cover the path from XML to stream. ReadStream must read fields in exactly the order WriteStream
 * writes them. GetRandomName draws a surname and, only for the zh language with Context.IsDNY set,
 * appends a symbol and a given-name fragment.
 */
using System.Collections.Generic;
using Mellalia.Xml;
public class PlayerNameVO
{
    private const int NameLength = 6;
    public PlayerNameVO()
    {
        
    }

    public string nan;

    public int nan_num;

    public string nv;

    public int nv_num;

    public string xing;

    public int xing_num;

    public string fuhao;

    public int fuhao_num;

    /// <summary>
    /// Given-name fragments keyed by their stored length, with one dictionary per sex.
    /// </summary>
    private static System.Collections.Generic.Dictionary<int, List<string>> nan_Dic = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<string>>();

    private static System.Collections.Generic.Dictionary<int, List<string>> nv_Dic = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<string>>();

    private static List<string> xing_List = new System.Collections.Generic.List<string>();

    private static List<string> fuhao_List = new System.Collections.Generic.List<string>();

    /// <summary>
    /// Seeded from the hash of a new GUID, so each run draws a different sequence.
    /// </summary>
    private static System.Random global_random = new System.Random(System.Guid.NewGuid().GetHashCode());

    public static void PreLoadConfig(ConfigStreamReader sr)
    {
        // The pools are cleared only when the data manager is marked dirty; otherwise rows append
        // to the existing pools. Surnames and symbols are deduplicated, but given-name fragments
        // are not.
        if (XmlDataManager.isDirty)
        {
            nan_Dic.Clear();
            nv_Dic.Clear();
            xing_List.Clear();
            fuhao_List.Clear();
        }
        int num = sr.ReadInt();
        for (int i = 0; i < num; i++)
        {
            PlayerNameVO d = new PlayerNameVO();
            d.ReadStream(sr);
            if (d.nan_num > 0)
            {
                if (!nan_Dic.ContainsKey(d.nan_num))
                {
                    nan_Dic.Add(d.nan_num, new System.Collections.Generic.List<string>());
                }
                nan_Dic[d.nan_num].Add(d.nan);
            }
            if (d.nv_num > 0)
            {
                if (!nv_Dic.ContainsKey(d.nv_num))
                {
                    nv_Dic.Add(d.nv_num, new System.Collections.Generic.List<string>());
                }
                nv_Dic[d.nv_num].Add(d.nv);
            }
            if (d.xing_num > 0)
            {
                if (!xing_List.Contains(d.xing))
                {
                    xing_List.Add(d.xing);
                }
            }
            // A symbol must have a stored length of exactly 1, whereas the other pools accept any
            // positive length.
            if (d.fuhao_num == 1)
            {
                if (!fuhao_List.Contains(d.fuhao))
                {
                    fuhao_List.Add(d.fuhao);
                }
            }
        }
    }

    /// <summary>
    /// For any other language, or with IsDNY unset, the result is just the surname.
    /// </summary>
    public static string GetRandomName(int sex)
    {
        string xing = string.Empty;
        int nowLength = GetRandomXing(ref xing);
        if (TMLocalization.CurLanguage == "zh")
        {
            if (AldaRix.GameEngine.Logic.Context.IsDNY)
            {
                nowLength += GetRandomFuHao(ref xing, nowLength);
                GetRandomName(ref xing, nowLength, sex);
            }
        }
        return xing;
    }

    public static int GetRandomXing(ref string xing)
    {
        // Picks an index as a random number modulo the pool size, so the pool must be non-empty;
        // with none loaded the modulo divides by zero.
        int index = global_random.Next(0, 1000000000) % xing_List.Count;
        xing = xing_List[index];
        return xing.Length;
    }

    private static int GetRandomFuHao(ref string xing, int nowLength)
    {
        // Appends one symbol while the name so far is at most 5 characters. Otherwise num becomes
        // 6 - nowLength, which is 0 or negative; nothing is appended, but that value is still
        // returned and added to the caller's length. For example, a surname of length 2 gives num
        // 1 and a total length of 3.
        int num = 1 + nowLength <= 6 ? 1 : 6 - nowLength;
        if (num > 0)
        {
            int index = global_random.Next(0, 1000000000) % fuhao_List.Count;
            xing = xing + fuhao_List[index];
        }
        return num;
    }

    private static void GetRandomName(ref string xing, int nowLength, int sex)
    {
        // A sex of 0 selects the male pool; any other value selects the female pool.
        Dictionary<int, System.Collections.Generic.List<string>> dictionary = sex != 0 ? nv_Dic : nan_Dic;
        // Caps the fragment length at the number of length buckets or at the room left under 6
        // characters. For example, 3 buckets with nowLength 4 give num 2, and a length of 1 or 2
        // is then drawn. If no bucket holds the drawn length, nothing is appended.
        int num = dictionary.Count + nowLength <= 6 ? dictionary.Count : 6 - nowLength;
        if (num > 0)
        {
            num = global_random.Next(1, num + 1);
            List<string> list = null;
            if (dictionary.TryGetValue(num, out list))
            {
                int index = global_random.Next(0, 1000000000) % list.Count;
                xing = xing + list[index];
            }
        }
    }

    /// <summary>
    /// Each *_num field is the length of its string, which PreLoadConfig uses as a pool key or as a
    /// test for inclusion.
    /// </summary>
    public void CopyFrom(XElement xml)
    {
        this.nan = xml.GetAttributeStr("nan");
        this.nan_num = this.nan.Length;
        this.nv = xml.GetAttributeStr("nv");
        this.nv_num = this.nv.Length;
        this.xing = xml.GetAttributeStr("xing");
        this.xing_num = this.xing.Length;
        this.fuhao = xml.GetAttributeStr("fuhao");
        this.fuhao_num = this.fuhao.Length;
    }

    public void WriteStream(ConfigStreamWriter sw)
    {
        sw.WriteString(this.nan);
        sw.WriteString(this.nv);
        sw.WriteString(this.xing);
        sw.WriteString(this.fuhao);
        sw.WriteInt(this.nan_num);
        sw.WriteInt(this.nv_num);
        sw.WriteInt(this.xing_num);
        sw.WriteInt(this.fuhao_num);
    }

    public void ReadStream(ConfigStreamReader sr)
    {
        // Strings are localized on load, but the counts are the values written by WriteStream.
        // They therefore reflect the length of the text before localization.
        this.nan = TMLocalization.Get(sr.ReadString(false));
        this.nv = TMLocalization.Get(sr.ReadString(false));
        this.xing = TMLocalization.Get(sr.ReadString(false));
        this.fuhao = TMLocalization.Get(sr.ReadString(false));
        this.nan_num = sr.ReadInt();
        this.nv_num = sr.ReadInt();
        this.xing_num = sr.ReadInt();
        this.fuhao_num = sr.ReadInt();
    }

    /// <summary>
    /// Exact-match lookup in the symbol pool that PreLoadConfig fills.
    /// </summary>
    public static bool HasFuHao(string fuHao)
    {
        return fuhao_List == null ? false : fuhao_List.Contains(fuHao);
    }
}
