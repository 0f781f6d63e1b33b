/*
 * The values run from -1 to -8, so a server result below zero can be cast to this enum and
 * compared with its members. Results of zero and above never collide with them.
 */
namespace Client_Common
{
    /// <summary>
    /// 战盟建筑升级失败的原因 (服务器以负的等级返回)
    /// </summary>
    public enum XianMengJianZhuShengJiError
    {
        XianMengJianZhuShengJiError_FeiZhanMengChengYuang = -1,
        XianMengJianZhuShengJiError_PeiZhiXiangCuoWu = -2,
        XianMengJianZhuShengJiError_GaiZhanMengBuCunZai = -3,
        XianMengJianZhuShengJiError_XiangCuoWu_MengZhuZhiWeiShengJi2 = -4,
        XianMengJianZhuShengJiError_ZhanMengJianZhuJiBieGuoDi = -5,
        XianMengJianZhuShengJiError_ZhanMengZiJinBuZu = -6,
        XianMengJianZhuShengJiError_ZhanMengZiJinGuoDiNotiCao = -7,
        XianMengJianZhuShengJiError_XianMengJianZhuCanNoShengJi = -8,
    }
}
