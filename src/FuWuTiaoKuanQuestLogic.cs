using AldaRix.GameEngine;
using Msdk;
using UnityEngine;

/// <summary>
/// 服务条款确认: 玩家同意后记在 "{openId}_GameLoginAgreement2" (LoginLogic 读它决定是否再问)
/// </summary>
public static class FuWuTiaoKuanQuestLogic
{
    /// <summary>
    /// 本机上同意过条款的记录
    /// </summary>
    public static string AgreementKey
    {
        get { return string.Format("{0}_GameLoginAgreement2", WGPlatformUnity.openId); }
    }

    /// <summary>
    /// 弹出条款确认; 同意前入口 ruKou 记为打开中 (登录界面此时隐藏公告)
    /// </summary>
    public static void OpenFuWuTiaoKuanQuestDialog(GameObject ruKou)
    {
        FuWuTiaoKuanRuKou entry = ruKou != null ? ruKou.GetComponent<FuWuTiaoKuanRuKou>() : null;
        if (entry != null)
        {
            entry.FuWuTiaoKuanIsOpen = true;
        }
        DalbeNo.MessageBox(TMLocalization.Get("STR_DENGLUYONGHUFUWU3343"), delegate
        {
            PlayerPrefs.SetInt(AgreementKey, 1);
            PlayerPrefs.Save();
            if (entry != null)
            {
                entry.FuWuTiaoKuanIsOpen = false;
            }
        }, delegate
        {
            // 不同意时再问一次
            OpenFuWuTiaoKuanQuestDialog(ruKou);
        }, string.Empty, string.Empty, false);
    }
}
