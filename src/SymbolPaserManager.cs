/*
 * A lazily created, shared registry that maps each SymbolFlag to an ISymbolParamParser, starting
 * with a currency parser for SymbolFlag.Currency. RegisterSymbolParser replaces or removes a
 * parser, and TryGetSymbolParser fetches one. The currency parser turns a server money code and a
 * count into a display name.
 */
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;

/// <summary>
/// 文字里的符号(如货币)的编码器，按 SymbolFlag 查找
/// </summary>
public class SymbolPaserManager
{
    private static SymbolPaserManager m_Inst;

    public static SymbolPaserManager Inst
    {
        get
        {
            if (m_Inst == null)
            {
                m_Inst = new SymbolPaserManager();
            }
            return m_Inst;
        }
    }

    private Dictionary<SymbolFlag, ISymbolParamParser> m_Parsers = new Dictionary<SymbolFlag, ISymbolParamParser>();

    public SymbolPaserManager()
    {
        m_Parsers[SymbolFlag.Currency] = new CurrencySymbolParser();
    }

    /// <summary>
    /// 换掉某种符号的编码器
    /// </summary>
    public void RegisterSymbolParser(SymbolFlag flag, ISymbolParamParser parser)
    {
        // Passing null removes the entry instead of storing null.
        if (parser == null)
        {
            m_Parsers.Remove(flag);
        }
        else
        {
            m_Parsers[flag] = parser;
        }
    }

    public bool TryGetSymbolParser(SymbolFlag flag, out ISymbolParamParser parser)
    {
        // Returns false when no parser is registered for the flag.
        return m_Parsers.TryGetValue(flag, out parser) && parser != null;
    }

    /// <summary>
    /// 货币符号：Encode(货币代码, 数量) 得到货币名(数量大于 1 时带 "x数量")。
    /// 货币代码用服务器的编号：1 铜钱(金币)，8 银两，40 钻石，50 绑定钻石；其他按 MoneyTypes 的序号。
    /// </summary>
    public class CurrencySymbolParser : ISymbolParamParser
    {
        public string Encode(int id, int count)
        {
            MoneyTypes type;
            // Four server codes map to named MoneyTypes. Any other code is cast straight to
            // MoneyTypes, and the enum value is then turned back into an int for the name lookup.
            switch (id)
            {
                case 1:
                    type = MoneyTypes.TongQian;
                    break;
                case 8:
                    type = MoneyTypes.YinLiang;
                    break;
                case 40:
                    type = MoneyTypes.YuanBao;
                    break;
                case 50:
                    type = MoneyTypes.BindYuanBao;
                    break;
                default:
                    type = (MoneyTypes)id;
                    break;
            }
            string name = UIHelper.GetMoneyName((int)type);
            // A null or empty name falls back to the localized STR_Common_Gold text.
            if (string.IsNullOrEmpty(name))
            {
                name = TMLocalization.Get("STR_Common_Gold");
            }
            // A count of 1 or less gives just the name; for a name N and a count of 3 the result
            // is "Nx3".
            return count > 1 ? string.Format("{0}x{1}", name, count) : name;
        }
    }
}
