/*
 * Keeps one shared copy of received event data (a version, remaining counts keyed by type, and a
 * config string) plus a config table keyed by id. After most changes it calls the optional
 * refreshUi callback. Data arrives through ReciveJieRiDuoBeiData or the _JieRiDuoBeiData setter.
 * The count methods then read, overwrite or decrement entries, and Clear resets all of it. Two
 * static IsActivityOpen overloads separately test the current role against an activity's
 * requirements, and one of them also builds a localized hint.
 */
using System;

using Server.Data;
using Server.Tools;

using AldaRix.Common;
/// <summary>
/// 节日多倍副本管理类
/// 2014年12月18日11:59:26
/// </summary>
public class ActivityModuleManager
{
    #region
    /// <summary>
    /// 刷新界面
    /// </summary>
    public delegate void RefreshUi();
    private static ActivityModuleManager Instance;
    /// <summary>
    /// 刷新界面
    /// </summary>
    public RefreshUi refreshUi;

    public ActivityModuleManager()
    {

    }

    /// <summary>
    /// Creates the shared instance on first call and returns that same object on every later call.
    /// </summary>
    public static ActivityModuleManager GetInstance()
    {
        if (Instance == null)
        {
            Instance = new ActivityModuleManager();
        }
        return Instance;
    }
    /// <summary>
    /// Set from a positive incoming Version in ReciveJieRiDuoBeiData, and reset to 0 by Clear or by
    /// receiving null.
    /// </summary>
    private int JieRiDoBeiDataVersion;
    public int _JieRiDoBeiDataVersion
    {
        get { return JieRiDoBeiDataVersion; }
        set { JieRiDoBeiDataVersion = value; }
    }
    /// <summary>
    /// 节日多倍数据
    /// </summary>
    private AldaRix.Common.DictionaryView<int, JieRiDuoBeiVO> m_Configs = new AldaRix.Common.DictionaryView<int, JieRiDuoBeiVO>();
    private JieRiDuoBeiData JieRiDuoBeiData;
    /// <summary>
    /// Assigning through this setter, even null, reparses the config string when data is present
    /// and then always fires refreshUi.
    /// </summary>
    public JieRiDuoBeiData _JieRiDuoBeiData
    {
        get { return JieRiDuoBeiData; }
        set
        {
            JieRiDuoBeiData = value;

            if (JieRiDuoBeiData != null)
                ParseConfig(JieRiDuoBeiData.XmlStrt);

            if (refreshUi != null)
            {
                refreshUi();
            }
        }
    }

    /// <summary>
    /// An empty or null string leaves m_Configs as it was. Otherwise the table is replaced with the
    /// data loaded from ConfigVO.
    /// </summary>
    void ParseConfig(string xmlStrt)
    {
        if (string.IsNullOrEmpty(xmlStrt))
            return;
        m_Configs = ConfigVO<JieRiDuoBeiVO>.Instance.GetData();
    }

    /// <summary>
    /// 清理数据
    /// </summary>
    public void Clear()
    {
        JieRiDoBeiDataVersion = 0;
        JieRiDuoBeiData = null;
        refreshUi = null;
        // GetConfig checks for null, so after Clear it returns null for every id until a config
        // string is parsed again.
        m_Configs = null;
    }
    /// <summary>
    /// 判断活动是否已开启
    /// </summary>
    /// <returns></returns>
    public  bool IsOpen()
    {
        if (JieRiDuoBeiData == null)
        {
            return false;
        }
        return true;
    }
    public JieRiDuoBeiVO GetConfig(int id)
    {
        if (m_Configs != null && m_Configs.ContainsKey(id))
        {
            return m_Configs[id];
        }
        return null;
    }

    protected ConfigVO<WingVO> GetPeiZhi()
    {
        string path = JieRiDuoBeiData.XmlStrt;
        ConfigVO<WingVO> conFigVO = ConfigVO<WingVO>.GetInstance(path);
        return conFigVO;
    }
    /// <summary>
    /// 获取剩余次数
    /// </summary>
    /// <returns></returns>
    public int GetShengYuCiShu(int type)
    {
        // If there is no data or no dictionary, the result stays -1. A missing key makes
        // TryGetValue set Num to 0, so an unknown type returns 0, not -1.
        int Num = -1;
        if (JieRiDuoBeiData == null)
            return -1;
        if (JieRiDuoBeiData.ShengYuNumDic != null && JieRiDuoBeiData.ShengYuNumDic.TryGetValue(type, out Num))
        {
            return Num;
        }
        return Num;
    }
    /// <summary>
    /// 获取字体
    /// </summary>
    /// <param name="i"></param>
    /// <returns></returns>
    public string GetNumSpriteName(int i)
    {
        // Maps one digit to a sprite name, e.g. 7 gives "JieRiDuoBei_7"; anything outside 0–9,
        // such as 12 or -1, falls back to the sprite for 0.
        if (i >= 0 && i <= 9)
        {
            return string.Format("JieRiDuoBei_{0}", i);
        }
        return "JieRiDuoBei_0";
    }
    /// <summary>
    /// 更新剩余次数
    /// </summary>
    /// <param name="type"></param>
    /// <param name="num"></param>
    public void UpdateNum(int type,int num)
    {
        if (JieRiDuoBeiData == null)
            return;
        // Only keys that already exist are overwritten; an unknown type is ignored and no new
        // entry is added.
        if (JieRiDuoBeiData.ShengYuNumDic == null || !JieRiDuoBeiData.ShengYuNumDic.ContainsKey(type))
            return;
        JieRiDuoBeiData.ShengYuNumDic[type] = num;
        if (refreshUi != null)
        {
            refreshUi();
        }
    }

    public void ReciveJieRiDuoBeiData(JieRiDuoBeiData data)
    {
        // Null input drops the stored data and version without calling refreshUi.
        if (data == null)
        {
            _JieRiDoBeiDataVersion = 0;
            JieRiDuoBeiData = null;
            return;
        }
        // Incoming data is merged into the stored object, so fields the message leaves empty keep
        // their earlier values.
        if (JieRiDuoBeiData == null)
            JieRiDuoBeiData = new JieRiDuoBeiData();

        // A version of 0 or less leaves the stored version unchanged.
        if (data != null && data.Version >0)
        {
            _JieRiDoBeiDataVersion = data.Version;
            JieRiDuoBeiData.Version = data.Version;
        }
        if (data.ShengYuNumDic != null)
        {
            JieRiDuoBeiData.ShengYuNumDic = data.ShengYuNumDic;
        }
        if (data.XmlStrt != string.Empty)
        {
            JieRiDuoBeiData.XmlStrt = data.XmlStrt;
            ParseConfig(JieRiDuoBeiData.XmlStrt);
        }

        // The field is written directly instead of through the property, so the UI refresh has to
        // be triggered here.
        if (refreshUi != null)
        {
            refreshUi();
        }

    }

    /// <summary>
    /// 减少每种类型剩余次数
    /// </summary>
    /// <param name="type"></param>
    public void ReduceShengYuCiShu(int type)
    {
        if (JieRiDuoBeiData == null)
            return;
        int Num = 0;
        if (JieRiDuoBeiData.ShengYuNumDic != null && JieRiDuoBeiData.ShengYuNumDic.TryGetValue(type, out Num))
        {
            // The count is clamped at zero: 1 becomes 0, and 0 stays 0.
            Num--;
            if (Num < 0)
                Num = 0;
            JieRiDuoBeiData.ShengYuNumDic[type] = Num;
            if (refreshUi != null)
            {
                refreshUi();
            }
        }
    }

    public static bool IsActivityOpen(ActivityAllVO activityAllVO)
    {
        // Without loaded role data the activity is treated as closed. A null activity passes every
        // check.
        if (AldaRix.GameEngine.Logic.Global.Data == null || AldaRix.GameEngine.Logic.Global.Data.roleData == null)
            return false;
        bool isLvVaild = true;
        // Each requirement is tested only while the previous ones passed. For example,
        // NeedZhuanZhi 2 against ZhuanZhiLv 1 gives false and skips the rest.
        if (activityAllVO != null)
        {
            if (activityAllVO.NeedZhuanZhi > 0)
            {
                isLvVaild = AldaRix.GameEngine.Logic.Global.Data.roleData.ZhuanZhiLv >= activityAllVO.NeedZhuanZhi;
            }
            if (isLvVaild && activityAllVO.NeedZhanMengLevel > 0)
            {
                isLvVaild = AldaRix.GameEngine.Logic.Global.Data.roleData.ZhanMengLevel >= activityAllVO.NeedZhanMengLevel;
            }
            if (isLvVaild && activityAllVO.NeedTask > 0)
            {
                isLvVaild = AldaRix.GameEngine.Logic.Global.Data.roleData.CompletedMainTaskID >= activityAllVO.NeedTask;
            }
            if (isLvVaild && !string.IsNullOrEmpty(activityAllVO.NeedLevel))
            {
                isLvVaild = UIHelper.AvalidLevel(activityAllVO.param2, activityAllVO.param1, false);
            }
            if (isLvVaild && activityAllVO.NeedShenGeLevel > 0)
            {
                isLvVaild = AldaRix.GameEngine.Logic.Global.Data.roleData.GodHeadLevel >= activityAllVO.NeedShenGeLevel;
            }
        }
        return isLvVaild;
    }


    public static bool IsActivityOpen(ActivityAllVO activityAllVO, out string hintStr)
    {
        hintStr = string.Empty;
        if (AldaRix.GameEngine.Logic.Global.Data == null || AldaRix.GameEngine.Logic.Global.Data.roleData == null)
            return false;
        bool isLvVaild = true;
        // Each requirement that is tested overwrites hintStr. On failure it describes the first
        // unmet requirement, because later checks are skipped. When every check passes, it still
        // holds the last requirement's text.
        if (activityAllVO != null)
        {
            if (activityAllVO.NeedZhuanZhi > 0)
            {
                isLvVaild = AldaRix.GameEngine.Logic.Global.Data.roleData.ZhuanZhiLv >= activityAllVO.NeedZhuanZhi;
                string zhuanZhi = ZhuanZhiVO.GetZhuanZhiName(AldaRix.GameEngine.Logic.Global.Data.roleData.Occupation, activityAllVO.NeedZhuanZhi);
                hintStr = string.Format(TMLocalization.Get("STR_XUZHUANZHIDAO249"), activityAllVO.NeedZhuanZhi, zhuanZhi);
            }
            if (isLvVaild && activityAllVO.NeedZhanMengLevel > 0)
            {
                isLvVaild = AldaRix.GameEngine.Logic.Global.Data.roleData.ZhanMengLevel >= activityAllVO.NeedZhanMengLevel;
                hintStr = string.Format(TMLocalization.Get("STR_XUZHANMENGJI5377"), activityAllVO.NeedZhanMengLevel);
            }
            // Here the ShenGe check comes before the task and level checks, unlike in the overload
            // without a hint.
            if (isLvVaild && activityAllVO.NeedShenGeLevel > 0)
            {
                isLvVaild = AldaRix.GameEngine.Logic.Global.Data.roleData.GodHeadLevel >= activityAllVO.NeedShenGeLevel;
                hintStr = string.Format(TMLocalization.Get("STR_XUSHENGEJI323"), activityAllVO.NeedShenGeLevel);
            }
            if (isLvVaild && activityAllVO.NeedTask > 0)
            {
                isLvVaild = AldaRix.GameEngine.Logic.Global.Data.roleData.CompletedMainTaskID >= activityAllVO.NeedTask;
                TaskVO taskInfo = ConfigVO<TaskVO>.Instance.GetData(activityAllVO.NeedTask);
                // If the task config is missing, the hint keeps whatever text an earlier check
                // wrote.
                if (taskInfo != null)
                {
                    hintStr = string.Format(TMLocalization.Get("STR_XUWANCHENGRENWU5378"), taskInfo.Title);
                }
            }
            if (isLvVaild && !string.IsNullOrEmpty(activityAllVO.NeedLevel))
            {
                isLvVaild = UIHelper.AvalidLevel(activityAllVO.param2, activityAllVO.param1, false);
                hintStr = string.Format(TMLocalization.Get("STR_XUJIAOSE293"), 
                    AldaRix.GameEngine.Logic.Global.SetLevel(activityAllVO.param2,false,true));
            }
        }
        return isLvVaild;
    }
    #endregion
}
