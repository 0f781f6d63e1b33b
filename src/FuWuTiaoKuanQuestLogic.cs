/*
 * Shows the terms-of-service panel under a login entry object and records agreement per account on
 * the device. Opening marks the entry open and fills the panel text. Clicking agree stores 1 under
 * AgreementKey, saves PlayerPrefs, clears the open flag and hides the panel.
 */
using Msdk;
using UnityEngine;

/// <summary>
/// 服务条款确认: 登录界面上条款入口(FuWuTiaoKuanRuKou)下的条款面板. 玩家同意后记在 "{openId}_GameLoginAgreement2"
/// (LoginLogic 读它决定是否再问; 面板打开时登录界面的公告隐藏)
/// </summary>
public static class FuWuTiaoKuanQuestLogic
{
    private const string n_QuestPanel = "QuestPanel";
    private const string n_Content = "Content";
    private const string n_AgreeBtn = "AgreeBtn";

    /// <summary>
    /// 本机上同意过条款的记录
    /// </summary>
    public static string AgreementKey
    {
        // The key includes the platform openId, so each account on one device agrees separately.
        get { return string.Format("{0}_GameLoginAgreement2", WGPlatformUnity.openId); }
    }

    /// <summary>
    /// 打开入口 ruKou 下的条款面板(条款 Content, 同意 AgreeBtn); 同意前入口记为打开中, 不同意时面板留着
    /// </summary>
    public static void OpenFuWuTiaoKuanQuestDialog(GameObject ruKou)
    {
        if (ruKou == null)
        {
            return;
        }
        FuWuTiaoKuanRuKou entry = ruKou.GetComponent<FuWuTiaoKuanRuKou>();
        entry.FuWuTiaoKuanIsOpen = true;
        GameObject panel = ruKou.transform.Find(n_QuestPanel).gameObject;
        panel.SetActive(true);
        panel.transform.Find(n_Content).GetComponent<UILabel>().text = TMLocalization.Get("STR_DENGLUYONGHUFUWU3343");
        // onClick is assigned, not added, so opening the panel again replaces the handler instead
        // of stacking a second one.
        UIEventListener.Get(panel.transform.Find(n_AgreeBtn).gameObject).onClick = delegate
        {
            PlayerPrefs.SetInt(AgreementKey, 1);
            // Save writes the preference to disk right away instead of waiting for the app to
            // quit.
            PlayerPrefs.Save();
            entry.FuWuTiaoKuanIsOpen = false;
            panel.SetActive(false);
        };
    }
}
