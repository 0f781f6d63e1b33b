/// <summary>
/// 文本里的符号参数的种类 (SymbolPaserManager.TryGetSymbolParser)
/// </summary>
public enum SymbolFlag
{
    Currency,
}
