/// <summary>
/// 文本里的符号参数: Encode 把参数(如货币类型和数量)写成文字里的符号标记
/// </summary>
public interface ISymbolParamParser
{
    string Encode(int id, int count);
}
