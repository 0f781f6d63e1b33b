using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;

/// <summary>
/// 外观附灵: every fashion goods can take a fu ling
/// </summary>
public class FashionFuLingUILogic : FashionBaseUILogic
{
    public FashionFuLingUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_FashionFuLing;
    }

    protected override bool IsShowFashion(GoodVO vo)
    {
        return GoodsManager.IsFashion(vo);
    }
}
