/*
 * Fashion window for soul relics. It reuses the base list and toggling, and only supplies its
 * window type and the goods filter.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;

/// <summary>
/// 外观-魂器
/// </summary>
public class FashionHunQiUILogic : FashionBaseUILogic
{
    public FashionHunQiUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_Fashion_HunQi;
    }

    protected override bool IsShowFashion(GoodVO vo)
    {
        return GoodsManager.IsFashionHunQi(vo);
    }
}
