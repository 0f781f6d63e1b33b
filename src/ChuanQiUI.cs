/// <summary>
/// 传奇界面: the windows PlayZone.ShowUI opens (hints, deep links, goods links name them by number).
/// </summary>
public enum ChuanQiUI
{
    BackPack,
    BangHui,
    Charactor,
    ChongZhi,
    DuanZaoQianghua,
    EmailPart,
    FanKui,
    Setting,
    FuLi,
    FuLi_DengJiLiBao,
    HaoYouRequest,
    HeChengZhuangBei,
    JingNeng,
    TaskPart,
    WanShouChang,
    YongZheZhiLu,
    ZhiHuanPart,
    ZhuanSheng,
    ZhuangBeiHuiShou,
    ZuDuiFuBen,
}
