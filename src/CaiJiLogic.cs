///@file CaiJiLogic
///@note  : 采集的界面逻辑
using System;
using AldaRix.GameEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using UnityEngine;

public class CaiJiLogic : TMUIBase
{
    const string Name = "Name";
    const string Foreground = "Foreground";
    const string Background = "Background";
    
    
    UILabel m_Name;
    
    UISprite m_Foreground;

    UISprite m_Background;
    
    
    public DPSelectedItemEventHandler DPSelectedItem;

    GSprite Leader;
    
    /// <summary>
    /// Target ID of the current gather, set from StartCaiJi's targetId and later passed to
    /// SpriteFinishCaiji and ClickNPC; -1 until a gather starts.
    /// </summary>
    int caiJiRoleId = -1;

    public int TargetTypeID
    {
        get
        {
            return targetTypeId;
        }
    }
    int targetTypeId = -1;
    /// <summary>
    /// Seconds to wait after the bar fills before finishing. It is read from the eighth comma item
    /// of an NPC gather condition and set to zero when no NPC or monster config matches.
    /// </summary>
    private float DelayTime = 0.0f;

    CaijiTypes CaijiType = CaijiTypes.None;

    bool isNpc;

    #region UI层

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_CaiJiTip;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MainUICloseTop;
    }

    /// <summary>
    /// Closes an instance that is already open before reopening it, then plays a sound, loads the
    /// layout and shows the form.
    /// </summary>
    public override void Open()
    {
        if (isOpen())
        {
            Close();
        }

        base.Open();

        TMTools.PlaySoundAudio(108);

        LoadUIByPath(UIConst.UI_ACTIVITY_CaiJiTip_PATH);

        OpenForm();
    }

    /// <summary>
    /// Binds the bar widgets and clears isCaiJi, so each newly initialized window accepts one
    /// StartCaiJi call.
    /// </summary>
    override protected void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        GetComponent();
        isCaiJi = false;
    }

    override protected void OnUILoadFinish(bool bSuccess)
    {

    }

    public override void Close()
    {
        base.Close();

        // Drops the frame's reference after closing, so m_CaiJiLogic no longer points at this
        // closed instance.
        GameUIFrameLogic.GetInstance().m_CaiJiLogic = null;
    }

    void GetComponent()
    {
        m_Name = GetLabel(Name);

        m_Foreground = GetSprite(Foreground);

        m_Background = GetSprite(Background);
    }

    #endregion

    #region 数据层
    /// <summary>
    /// Progress is kept in the time units of Global.GetCorrectLocalTime: ElapsedNumTicks
    /// accumulates real time, TotalTicks is the target set by StartCaiJi and LastTicks is the
    /// previous sample.
    /// </summary>
    double ElapsedNumTicks = 0;

    double TotalTicks = 0;

    double LastTicks = 0;

    bool isCaiJi = false;

    private bool isCaiJiFinish = false;

    public override void Update(float deltaTime)
    {
        // Once the bar is full nothing more runs, so the completion branch below fires only on the
        // frame that crosses 1.
        if (m_Foreground.fillAmount >= 1)
            return;

        // Adds the real time since the previous sample, independent of deltaTime, so LastTicks
        // must have been set by StartCaiJi. With TotalTicks 3000, 1500 elapsed ticks give a fill
        // of 0.5.
        double nowTicks = Global.GetCorrectLocalTime();
        double deltaTicks = nowTicks - LastTicks;
        LastTicks = nowTicks;
        ElapsedNumTicks += deltaTicks;
        m_Foreground.fillAmount = Convert.ToSingle(ElapsedNumTicks / TotalTicks);

        if (m_Foreground.fillAmount >= 1)
        {
            isCaiJiFinish = true;

            // With a delay, the leader stands at once, and the NPC click, SpriteFinishCaiji and
            // Close run once after DelayTime seconds. The treasure-map request is only sent on the
            // no-delay path.
            if (DelayTime > 0)
            {
                UIHelper.DelayInvokeOnlyOnce(DelayTime, delegate(object s, EventArgs e)
                {
                        RequestCaiJi(CaijiType);
                        GameInstance.Game.SpriteFinishCaiji(caiJiRoleId);
                        Close();
                    
                });
                Leader.Action = GActions.Stand;
            }
            else
            {
                //如果类型是 藏宝图，就进行额外的操作。以便后端能收到相应的消息
                if (CaijiType == CaijiTypes.XunBao)
                {
                    GameInstance.Game.CMD_SPR_END_TREASUREMAP_Request(Global.Data.CangBaoTuDBID);
                }
                else
                {
                    GameInstance.Game.SpriteFinishCaiji(caiJiRoleId);//通知后台采集完毕
                }

                RequestCaiJi(CaijiType);

                Close();
                Leader.Action = GActions.Stand;
            }
        }
    }

    /// <summary>
    /// 采集是否完成
    /// </summary>
    public bool IsCaiJiFinish
    {
        get
        {
            return isCaiJiFinish;
        }
    }

    /// <summary>
    /// Clicks the NPC again with argument 1 only for NPC targets of type ByLife or ByTime; other
    /// types and non-NPC targets send nothing.
    /// </summary>
    void RequestCaiJi(CaijiTypes caiType)
    {
        if (caiType == CaijiTypes.ByLife)
        {
            if (isNpc)
            {
                PlayZone.GetInstance().ClickNPC(caiJiRoleId, 1);
            }
        }
        else if (caiType == CaijiTypes.ByTime)
        {
            if (isNpc)
            {
                PlayZone.GetInstance().ClickNPC(caiJiRoleId, 1);
            }
        }
    }

    /// <summary>
    /// 开始采集
    /// </summary>
    /// <param name="roleID">放怪角色的ID</param>
    /// <param name="millisecond">采集时间</param>
    public void StartCaiJi(int roleID, long millisecond, int targetId,int targetTypeId,
        CaijiTypes type = CaijiTypes.ByLife)
    {
        // Rejects a second start while isCaiJi is set; only InitializeComponent clears it, and
        // finishing does not.
        if (isCaiJi)
        {
			MUDebug.LogError("他妈的  又进采集了。。。");
            return;
        }
        isCaiJi = true;
        isCaiJiFinish = false;

        Leader = PlayZone.GetInstance().scene.Leader;
        caiJiRoleId = targetId;
        this.targetTypeId = targetTypeId;
        m_Foreground.fillAmount = 0;
        ElapsedNumTicks = 0;
        CaijiType = type;
        isNpc = false;
        //读取通用采集配置文件 来判断是否为Npc采集 还是 普通采集
          NPCInfoVO npcData = ConfigVO<NPCInfoVO>.Instance.GetData(targetTypeId);
          if (npcData != null)
          {
              isNpc = true;
              // The NPC gather condition is a comma list: the fifth item is the displayed name
              // and, when there are at least eight items, the eighth is DelayTime.
              string[] strings = npcData.GatherCondition.Split(',');
              m_Name.text = strings[4];
              if (strings.Length < 8)
              {
              }
              else
              {
                  DelayTime = Single.Parse(strings[7]);
              }
              
          }
          else
          {
              //采集以外的类型设置为无延时
              DelayTime = 0f;
              //修改默认采集名称，和采集条底图
              m_Name.text = TMLocalization.Get("STR_ZHENGZAICAIJI1088");
          }
          // The monster config is used only when no NPC config matched; its fourth comma item
          // becomes the name if present.
          MonsterVO monsterData = ConfigVO<MonsterVO>.Instance.GetData(targetTypeId);
          if (isNpc == false)
          {
              if (monsterData != null)
              {
                  string[] strings = monsterData.GatherCondition.Split(',');
                  if (strings != null && strings.Length > 3)
                  {
                      m_Name.text = strings[3];
                  }
              }
              else
              {
                  //采集以外的类型设置为无延时
                  DelayTime = 0f;
                  //修改默认采集名称，和采集条底图
                  m_Name.text = TMLocalization.Get("STR_ZHENGZAICAIJI1088");
              }
          }
        #region 重置采集条底图
        //之前、底图 采集条控件进行了重新绑图设置
        m_Background.spriteName = "CaiJiDi";
        #endregion
        float second = millisecond / 1000.0f;
        // ByLife scales seconds by 500 and other types by 1000, so 4000 ms gives TotalTicks 2000
        // for ByLife and 4000 otherwise. Math.Max keeps the divisor at least 1 when millisecond is
        // 0.
        if (type == CaijiTypes.ByLife)
        {
            TotalTicks = Math.Max(1, second * 500);
        }
        else if (type == CaijiTypes.XunBao)//在寻宝的采集条上面显示 "正在挖宝"
        {
			m_Name.text = TMLocalization.Get("STR_ZHENGZAIWABAO5147");
            m_Background.spriteName = "JD_BaoTu";
            TotalTicks = Math.Max(1, second * 1000);
        }
        else
        {
            TotalTicks = Math.Max(1, second * 1000);
        }
        // Sets the reference time, so the first Update measures from the start of this gather.
        LastTicks = Global.GetCorrectLocalTime();
    }
    #endregion 
}
