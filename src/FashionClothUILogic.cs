/*
 * Fashion window for clothes. The base class lists and toggles the goods; this subclass only names
 * its window type and which goods pass the filter.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;

/// <summary>
/// 外观-时装
/// </summary>
public class FashionClothUILogic : FashionBaseUILogic
{
    public FashionClothUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_Fashion_Cloth;
    }

    protected override bool IsShowFashion(GoodVO vo)
    {
        return GoodsManager.IsFashionCloth(vo);
    }
}
