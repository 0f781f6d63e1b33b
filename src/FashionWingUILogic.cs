/*
 * Fashion window for wings. It reuses the base list and toggling, and only supplies its window
 * type and the goods filter.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;

/// <summary>
/// 外观-翅膀
/// </summary>
public class FashionWingUILogic : FashionBaseUILogic
{
    public FashionWingUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_Fashion_Wing;
    }

    protected override bool IsShowFashion(GoodVO vo)
    {
        return GoodsManager.IsFashionWing(vo);
    }
}
