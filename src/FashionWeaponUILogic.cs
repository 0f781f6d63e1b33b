/*
 * Fashion window for weapons. Unlike the other kinds, its filter checks the goods category through
 * IsFashionWeapon4Me rather than passing the config row.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;

/// <summary>
/// 外观-武器
/// </summary>
public class FashionWeaponUILogic : FashionBaseUILogic
{
    public FashionWeaponUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_Fashion_Weapon;
    }

    protected override bool IsShowFashion(GoodVO vo)
    {
        return GoodsManager.IsFashionWeapon4Me((ItemCategories)vo.Categoriy);
    }
}
