/*
 * Drives one fight team row in a list: it holds the row's labels and team data and toggles the
 * applied and selected markers. SetStartWarState picks a relationship sprite for the team and
 * shows it according to flags from FightTeamListUILogic. IsInShaBaKeActive reads the siege config
 * and decides whether the current server time falls in a fight window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Server.Data;
using Server;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
public class FightTeamCreateItem : MonoBehaviour
{
    public BangHuiItemData itemData;
    public UILabel Item_Lbl_ID;
    public UILabel Lbl_TeamName;
    public UILabel Lbl_TeamLevel;
    public UILabel Lbl_MemberCount;
    public GameObject Applyed;
    public GameObject selectGo;
    public int ZhanMengId;
    private bool _ShenQing = false;
    public UISprite StartWarSprite;
    /// <summary>
    /// The setter also switches the Applyed marker, so the flag and the marker stay in step;
    /// Applyed must be assigned before it is set.
    /// </summary>
    public bool ShenQing
    {
        set
        {
            _ShenQing = value;
            Applyed.SetActive(value);
        }
        get
        {
            return _ShenQing;
        }
    }

    public void SetStartWarState()
    {
        if (itemData == null || StartWarSprite == null )
        {
            return;
        }

        // Looked up by both the team ID and the zone ID.
        BangHuiRelationShip state = Global.Data.GetBangHuiRelationShip(itemData.BHID, itemData.ZoneID);

        // Starts visible for any state other than normal; the cases below override that with the
        // war or league flag, and any state not listed keeps this first setting.
        StartWarSprite.gameObject.SetActive(state != BangHuiRelationShip.NormalBangHui);

        switch(state)
        {
            case BangHuiRelationShip.BangHuiHostile:

                StartWarSprite.gameObject.SetActive(FightTeamListUILogic.CanDeclareWar);
                NetAtlasManagerEx.SetAtlasAndSprite(StartWarSprite.gameObject, "local_Atlas", "ZhanMeng_DiDui01");
                break;

            case BangHuiRelationShip.BangHuiAllied:

                StartWarSprite.gameObject.SetActive(FightTeamListUILogic.CanDeclareWar);
                NetAtlasManagerEx.SetAtlasAndSprite(StartWarSprite.gameObject, "local_Atlas", "ZhanMeng_DiDui02");
                break;

            case BangHuiRelationShip.BangHuiWarApply:

                StartWarSprite.gameObject.SetActive(FightTeamListUILogic.CanDeclareWar);
                NetAtlasManagerEx.SetAtlasAndSprite(StartWarSprite.gameObject, "local_Atlas", "ZhanMeng_DiDui03");
                break;

            case BangHuiRelationShip.FightTeamLeague:

                StartWarSprite.gameObject.SetActive(FightTeamListUILogic.CanBeLeague);
                NetAtlasManagerEx.SetAtlasAndSprite(StartWarSprite.gameObject, "local_Atlas", "ZhanMeng_DiDui04");
                break;

        }

    }

    public void Init()
    {

    }

    /// <summary>
    /// 沙巴克活动是否开启
    /// </summary>
    /// <returns></returns>
    private bool IsInShaBaKeActive()
    {
        XmlNodeData node = XmlDataManager.GetXmlData("Config/SiegeWarfare.Xml");
        if (node == null)
        {
            return false;
        }
        List<XmlNodeData> nodeChildren = node.NodeList;

        //判断活动是否开启
        int openDay = XmlManager.GetXElementAttributeInt(nodeChildren[0], "KaiFuDay");//开服多少天后开启
        DateTime serverStartTime = Global.GetServerStartTime();
        DateTime curTime = Global.GetCorrectDateTime();
        TimeSpan ts = curTime - serverStartTime;
        int activeDay = openDay - (int)ts.TotalDays;
        if (activeDay > 0)
        {
            return false;
        }

        string str1 = XmlManager.GetXElementAttributeStr(nodeChildren[0], "TimePoints");
        string[] str = XmlManager.GetXElementAttributeStr(nodeChildren[0], "WeekPoints").Split('|');
        int fightSecs = XmlManager.GetXElementAttributeInt(nodeChildren[0], "FightingSecs");//持续时间 秒
        List<int> t = UIHelper.ParserTimeArrayString2(str1);
        int seconds_Of_Day = 0;
        int seconds_Of_Week = 0;
        int wk = 0;
        int dSeconds = 0;
        int i;

        // Seconds since midnight with whole minutes only: 20:30 gives 73800. The check below
        // compares this with the first entry of t only, so t[0] is taken as a start second of the
        // day.
        seconds_Of_Day = Global.GetCorrectDateTime().Hour * 3600 + Global.GetCorrectDateTime().Minute * 60;
        wk = (int)Global.GetCorrectDateTime().DayOfWeek;
        // DayOfWeek counts Sunday as 0; it becomes 7 so the week runs from Monday 1 to Sunday 7.
        if (wk == 0)
        {
            wk = 7;
        }
        seconds_Of_Week = wk;
        dSeconds = 0;
        // The loop stops at the first listed day greater than today, so WeekPoints must be in
        // ascending order. A match with today counts only if the time lies within t[0] through
        // t[0] + fightSecs, both ends included.
        for (i = 0; i < str.Length; ++i)
        {
            if (seconds_Of_Week < Global.SafeConvertToInt32(str[i]))
            {
                break;
            }
            if (seconds_Of_Week == Global.SafeConvertToInt32(str[i]))
            {
                if (t[0] <= seconds_Of_Day && seconds_Of_Day <= (t[0] + fightSecs))
                {
                    dSeconds = -1;
                    break;
                }
            }
        }
        return dSeconds == -1;
    }

    /// <summary>
    /// Write only: shows or hides the selection highlight object.
    /// </summary>
    public bool IsSelected
    {
        set
        {
            NGUITools.SetActive(selectGo, value);
        }
    }

}
