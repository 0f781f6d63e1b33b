/*
 * Runs the in-battle info panel for map 8000. It shows the two sides' kill counts, up to three
 * ranked score entries plus the player's own score, a countdown, and a leave button. Open creates
 * the per-role cache, and InitializeComponent binds labels, sets placeholder texts and starts the
 * TickTic coroutine. SceneInit sets the state and the seconds that TickTic counts down, and
 * NotifyDamageValue fills the ranking through SetSceneInfo. Close clears the cache and counters
 * and stops the coroutine.
 */
using System;
using AldaRix.UIEngine;
using System.Collections;
using System.Collections.Generic;
using Server.Data;
using Server.Tools;
using AldaRix.Common;
using Mellalia.Xml;
using UnityEngine;

using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;

using Network = AldaRix.GameEngine.Network;


public class BingHuoZhanGeInfoLogic : TMUIBase
{
   
    #region 控件名
    private const string n_Btn_Leave = "Btn_Leave";
    private const string n_Lbl_Title = "Lbl_Title";
    private const string n_Lbl_JiFen1 = "Lbl_JiFen1";
    private const string n_Lbl_JiFen2 = "Lbl_JiFen2";
    private const string n_Lbl_Info1 = "Lbl_Info1";
    private const string n_Lbl_Info2 = "Lbl_Info2";
    private const string n_Lbl_Info3 = "Lbl_Info3";
    private const string n_Lbl_MyJiFen = "Lbl_MyJiFen";
    private const string n_LblTimeTic = "LblTimeTic";
    private const string n_LblState = "LblState";
    private const string n_TimePanel = "TimePanel";
    private const string n_InfoPanel = "InfoPanel";
    #endregion

    public const int BattleMapCode = 8000;

    #region 控件
    private TMButton m_Btn_Leave;
    private UILabel m_Lbl_Title;
    private UILabel m_Lbl_JiFen1;
    private UILabel m_Lbl_JiFen2;
    private UILabel m_Lbl_Info1;
    private UILabel m_Lbl_Info2;
    private UILabel m_Lbl_Info3;
    private UILabel m_Lbl_MyJiFen;
    private UILabel m_LblTimeTic;
    private UILabel m_LblState;
    #endregion 控件

    private GameObject m_TimePanel, m_InfoPanel;
    /// <summary>
    /// Caches the last known name and damage per role ID, so entries that arrive without a name
    /// keep the earlier one.
    /// </summary>
    private DictionaryView<int, RoleDamageDataMini> damageDataDict = null;

    public override AldaRix.UIEngine.E_UIWindows_Type UIWinowsType()
    {
        return AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_BingHuoZhanGeInfo;
    }

    public override AldaRix.UIEngine.E_UIWindow_Level UIWindowLevel()
    {
        return AldaRix.UIEngine.E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
    }

    public override void Open()
    {
        if (isOpen())
        {
            Close();
        }
        base.Open();

        damageDataDict = new DictionaryView<int, RoleDamageDataMini>();
        LoadUIByPath(UIConst.UI_FUBEN_BINGHUOZHANGEINFO);
        OpenForm();        
    }

    /// <summary>
    /// Stopping the panel's coroutines ends the endless TickTic loop. The cache is set to null here
    /// and is recreated only by Open.
    /// </summary>
    public override void Close()
    {
        if(damageDataDict != null)
        {
            damageDataDict.Clear();
            damageDataDict = null;
        }
        CurrentTimes = 0;
        CurrentState = 0;
        if (aTmUIPanel)
        {
            aTmUIPanel.StopAllCoroutines();
        }
        base.Close();
    }

    #region 初始化

    /// <summary>
    /// m_names fixes the slot order used by SetSceneInfo: indices 0 to 2 are ranking rows and index
    /// 3 is the player's own score. Before state 4 the leave button asks for confirmation first.
    /// From state 4 on it leaves directly, unless a cutscene is playing.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            Close();
            return;
        }

        m_Btn_Leave = GetTMButton(n_Btn_Leave);
        m_Lbl_Title = GetLabel(n_Lbl_Title);
        m_Lbl_JiFen1 = GetLabel(n_Lbl_JiFen1);
        m_Lbl_JiFen2 = GetLabel(n_Lbl_JiFen2);
        m_Lbl_Info1 = GetLabel(n_Lbl_Info1);
        m_Lbl_Info2 = GetLabel(n_Lbl_Info2);
        m_Lbl_Info3 = GetLabel(n_Lbl_Info3);
        m_Lbl_MyJiFen = GetLabel(n_Lbl_MyJiFen);
        m_LblTimeTic = GetLabel(n_LblTimeTic);
        m_LblState = GetLabel(n_LblState);

        m_TimePanel = GetGameObject(n_TimePanel);
        m_InfoPanel = GetGameObject(n_InfoPanel);

        m_Lbl_JiFen1.text = TMLocalization.Get("STR_MENGJUN4992");
        m_Lbl_JiFen2.text = TMLocalization.Get("STR_JUNTUAN4993");
        m_Lbl_Info1.text = TMLocalization.Get("STR_ZANWU635");
        m_Lbl_Info2.text = TMLocalization.Get("STR_ZANWU635");
        m_Lbl_Info3.text = TMLocalization.Get("STR_ZANWU635");
        m_Lbl_MyJiFen.text = TMLocalization.Get("STR_WODEDEFEN1052");
		
        m_names = new UILabel[]{ m_Lbl_Info1, m_Lbl_Info2, m_Lbl_Info3, m_Lbl_MyJiFen };
        m_Btn_Leave.MouseLeftButtonUp = (go) =>
        {
            if (CurrentState < 4)
            {
                DalbeNo.MessageBox(DalbeNo.GetStringByLocalization("STR_OUT_COPYBATTLE"), delegate(GameObject som)
                {
                    Network.GameInstance.Game.SpriteRunNPCScript(1000000, 10);
                    Close();
                }, null, string.Empty, string.Empty, true);
            }
            else
            {
                if (Super.CgCtrl.IsPlaying(0))
                {
                    return;
                }
                Network.GameInstance.Game.SpriteRunNPCScript(1000000, 10);
                Close();
            }
        };
        CurrentTimes = 0;
        CurrentState = 0;
        StartCoroutine(TickTic(), "BingHuoZhanGeInfoLogic.TickTic", false);
    }

    /// <summary>
    /// A cached score list is reused only if it was updated less than 30 * 1000 clock units ago,
    /// which is 30 seconds on a millisecond clock. Otherwise the ranking keeps its placeholders
    /// until new data arrives.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        RefreshSceneScoreInfo();
        if (Super.GData.BattleScoreList != null && Global.GetCorrectLocalTime() < Super.GData.LastUpdateBattleScoreListTicks + 30 * 1000)
        {
            NotifyDamageValue(Super.GData.BattleScoreList);
        }

        XElement gameMapXml = XmlManager.GetGameMapSettingsXml(BattleMapCode,
        StringUtil.substitute("Monsters.Xml"));
        XElement monsterXml = XmlManager.GetXElement(gameMapXml, "Monster", "Code", "800002");
        if (monsterXml != null)
        {
            int birthType = XmlManager.GetXElementAttributeInt(monsterXml, "BirthType");
            string timePoints = XmlManager.GetXElementAttributeStr(monsterXml, "TimePoints");
            DateTime final;
            if (DateTime.TryParse(timePoints, out final))
            {
                
            }
        }
    }

    #endregion 初始化

    #region 属性

    public int KillEnemiesNum
    {
        get { return _KillEnemiesNum; }
        set { _KillEnemiesNum = value; }
    }
    public int TopScore
    {
        get { return _TopScore; }
        set { _TopScore = value; }
    }
    public int SuiEnemiesNum
    {
        get { return _SuiEnemiesNum; }
        set { _SuiEnemiesNum = value; }
    }
    public int TangEnemiesNum
    {
        get { return _TangEnemiesNum; }
        set { _TangEnemiesNum = value; }
    }

    /// <summary>
    /// Side colours as hex strings, indexed by the showColorIndex given to SetSceneInfo.
    /// </summary>
    private static readonly string[] ZHENYING_COLOR = new string[] { "2085D2", "9E2D1E" };

    public int SideRoleNum0;

    public int SideRoleNum1;

    #endregion 属性

    #region 更新

    /// <summary>
    /// Slot 3 shows the player's own score. It is coloured by BattleWhichSide, 1 giving "ea0000"
    /// and any other value "1abfef". Passing -1 keeps that colour instead of a side colour.
    /// </summary>
    public void RefreshSceneScoreInfo()
    {
        m_Lbl_JiFen2.text = ColorCode.EncodingText(TMLocalization.Get("STR_JIAOTUAN4994"),"edddbf") + _SuiEnemiesNum;
        m_Lbl_JiFen1.text = ColorCode.EncodingText(TMLocalization.Get("STR_MENGJUN4995"),"edddbf") + _TangEnemiesNum;
        SetSceneInfo(3, TMLocalization.Get("STR_WODEDEFEN4996"), KillEnemiesNum, (AldaRix.GameEngine.Logic.Global.Data.roleData.BattleWhichSide == 1) ? "ea0000" : "1abfef", -1);
    }

    /// <summary>
    /// Types 2, 3 and 4 select the state caption, and any other type leaves it unchanged. The
    /// remaining seconds are shown right away and then counted down by TickTic.
    /// </summary>
    public void SceneInit(int type, int leftSecs)
    {
        CurrentState = type;
        if (type == 2)
        {
            m_LblState.text = TMLocalization.Get("STR_RUCHANGSHIJIAN4997");
        }
        else if (type == 3)
        {
            m_LblState.text = TMLocalization.Get("STR_LIKAISHIJIAN4998");
        }
        else if (type == 4)//战斗结束
        {
            m_LblState.text = TMLocalization.Get("STR_LIKAISHIJIAN4998");
        }
        CurrentTimes = leftSecs;
        m_LblTimeTic.text = UIHelper.FormatSecs1(CurrentTimes, ":");
    }

    private int CurrentTimes = 0;
    private int CurrentState = 0;
    /// <summary>
    /// Ticks once per second and stops decrementing at zero. The loop itself runs until Close stops
    /// the panel's coroutines.
    /// </summary>
    IEnumerator TickTic()
    {
        while (true)
        {
            if (CurrentTimes > 0)
            {
                --CurrentTimes;
                m_LblTimeTic.text = UIHelper.FormatSecs1(CurrentTimes, ":");
            }
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// 积分排行
    /// </summary>
    /// <param name="damageList"></param>
    public void NotifyDamageValue(List<RoleDamage> damageList)
    {  
        int index=0;
        for (int counter = 0; counter < damageList.Count; counter++)
        {
            RoleDamage ptr = damageList[counter];
            if (index >= 3)
            {
                break;
            }
            if (!damageDataDict.ContainsKey(ptr.RoleID))
            {
                damageDataDict.Add(ptr.RoleID, new RoleDamageDataMini());
            }

            if (string.IsNullOrEmpty(ptr.RoleName) == false)
            {
                damageDataDict[ptr.RoleID].roleName = ptr.RoleName;
            }
            damageDataDict[ptr.RoleID].roleDamage = ptr.Damage;

            if (ptr.FlagList != null && ptr.FlagList.Count > 0 && ptr.FlagList[0] == 1)
            {
                SetSceneInfo(index, damageDataDict[ptr.RoleID].roleName, damageDataDict[ptr.RoleID].roleDamage, "ea0000", 0);
            }
            else
            {
                SetSceneInfo(index, damageDataDict[ptr.RoleID].roleName, damageDataDict[ptr.RoleID].roleDamage, "1abfef", 1);
            }
            ++ index;
        }

        for(; index <3; ++ index)
        {
            SetSceneInfo(index, null, 0, "ea0000", -1);
        }
    }

    /// <summary>
    /// Indexes outside the label array are ignored. An empty name shows the placeholder text, and
    /// otherwise the text is the name, two spaces, then the score, coloured by the given hex code.
    /// </summary>
    public void SetSceneInfo(int index, string name, double score, string color, int showColorIndex = -1)
    {
        if (index >= 0 && index < _Names.Length)
        {
            if (string.IsNullOrEmpty(name) == false)
            {
                if (showColorIndex >= 0 && ZHENYING_COLOR.Length > showColorIndex)
                {
                    color = ZHENYING_COLOR[showColorIndex];
                }

                _Names[index].text = ColorCode.EncodingText(name + "  " + score, color);
            }
            else
            {
                _Names[index].text = TMLocalization.Get("STR_ZANWU635");
            }
        }
    }

    /// <summary>
    /// Stores the last received values for one role between ranking updates.
    /// </summary>
    private class RoleDamageDataMini
    {
        public string roleName = string.Empty;
        public long roleDamage = 0;
    }

    #endregion 更新
    private int _KillEnemiesNum;
    private int _TopScore;
    private int _SuiEnemiesNum;
    private int _TangEnemiesNum;

    private UILabel[] m_names;
    private UILabel[] _Names
    {
        get { return m_names; }
    }
    
	
}
