/*
 * Opens the cross-server ranking window as a message-box-level UI and shows one of two child
 * panels under ChildUI: the ranking list or the rank-reward list. Open closes any open instance
 * first, then loads the layout by path. Component setup binds the two tab buttons, the close
 * button and the labels, and starts on the ranking tab. Each tab click clears ChildUI, swaps which
 * tab sprite is lit, sets the title, and instantiates the matching child prefab with its scroll
 * panel one depth above the ChildUI panel.
 */
using AldaRix.UIEngine;
using UnityEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;

namespace AldaRix.GameEngine
{
    /// <summary>
    /// 排行榜基础逻辑层
    /// </summary>
    public class KuaFuZhanPaiHangBaseLogic : TMUIBase
    {
        #region ui生成
        //按钮名称
        protected const string n_BtnPaiHangBang = "BtnPaiHangBang";
        protected const string n_BtnPaiHangJiangLi = "BtnPaiHangJiangLi";
        protected const string n_CloseBtn = "CloseBtn";
        //对应变量
        protected GameObject m_BtnPaiHangBang;
        /// <summary>
        /// The tab buttons are kept as plain GameObjects because their clicks come through
        /// UIEventListener and only their UISprite is changed.
        /// </summary>
        protected GameObject m_BtnPaiHangJiangLi;
        /// <summary>
        /// The close button uses TMButton's MouseLeftButtonUp callback instead of UIEventListener.
        /// </summary>
        protected TMButton m_CloseBtn;

        //当前等级
        protected const string n_dangqiandengji = "dangqiandengji";
        protected UILabel m_dangqiandengji;

        //标题
        protected const string n_Title = "Title";
        protected UILabel m_Title;

        //子级UI
        protected const string n_ChildUI = "ChildUI";
        /// <summary>
        /// Parent of whichever tab panel is showing; its UIPanel depth is the base for the child's
        /// scroll panel depth.
        /// </summary>
        protected GameObject m_ChildUI;

	#endregion
	    

        /// <summary>
        /// UI类型
        /// </summary>
        /// <returns></returns>
        public override E_UIWindows_Type UIWinowsType()
        {
            return E_UIWindows_Type.E_UIWindow_KuaFuZhanPaiHang;
        }
        /// <summary>
        /// UI窗口等级
        /// </summary>
        /// <returns></returns>
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MsgBox;
        }
        /// <summary>
        /// UI窗口打开
        /// </summary>
        public override void Open()
        {
            // Reopening an open window closes it first, so Close's cleanup runs before the layout
            // is loaded again.
            if (isOpen())
            {
                Close();
            }
            base.Open();
            this.m_bIsFullScreenUI = false;
            LoadUIByPath(UIConst.UI_KuaFuZhanPaiHangBase_PATH);
            OpenForm();
        }
        /// <summary>
        /// UI窗口关闭
        /// </summary>
        public override void Close()
        {
            if (aTmUIPanel != null)
            {
                // Coroutines started on the panel are stopped so none keep running against a
                // window that is being torn down.
                aTmUIPanel.StopAllCoroutines(); //关闭UI,关闭UI协同序列
            }
            // If the skill window is open, its skeleton model is shown again when this window
            // closes.
            if (SkillUILogic.Instance != null && SkillUILogic.Instance.isOpen())
            {
                SkillUILogic.Instance.ShowSkeletonModel();
            }
            base.Close();
        }
        /// <summary>
        /// ui加载完成事件
        /// </summary>
        /// <param name="bSuccess"></param>
        protected override void OnUILoadFinish(bool bSuccess)
        {

        }
        /// <summary>
        /// 初始化组件
        /// </summary>
        /// <param name="bSuccess"></param>
         protected override void InitializeComponent(bool bSuccess)
        {
            if (!bSuccess)
            {
                Close();
                return;
            }

            //按钮
            m_BtnPaiHangBang = GetGameObject(n_BtnPaiHangBang);
            m_BtnPaiHangJiangLi = GetGameObject(n_BtnPaiHangJiangLi);
            m_CloseBtn = GetTMButton(n_CloseBtn);
             //文本
            m_dangqiandengji = GetLabel(n_dangqiandengji);
            m_Title = GetLabel(n_Title);
             //子级UI
            m_ChildUI = GetGameObject(n_ChildUI);
             //按钮
            UIEventListener.Get(m_BtnPaiHangBang).onClick = OnBtnPaiHangBangClick;
            UIEventListener.Get(m_BtnPaiHangJiangLi).onClick = OnBtnPaiHangJiangLiClick;
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
             //其它
            m_BtnPaiHangBang.GetComponent<UISprite>().spriteName = "Tips_Button_Light";
            m_BtnPaiHangJiangLi.GetComponent<UISprite>().spriteName = "Tips_Button_Normal";
            m_Title.text = TMLocalization.Get("STR_PAIXING645");
            var rankAwa = Resources.Load(UIConst.UI_KuaFuZhanPaiHangBang_PATH) as GameObject;
            GameObject obj = NGUITools.AddChild(m_ChildUI, rankAwa);
            obj.GetComponent<KuaFuZhanPaiHangBangLogic>().G_ItemScrollView.depth = m_ChildUI.GetComponent<UIPanel>().depth + 1;
        }
	    
       /// <summary>
         /// 排行榜按钮
         /// </summary>
         void OnBtnPaiHangBangClick(GameObject go)
         {
             // Object.Destroy is deferred to the end of the frame, so childCount stays the same
             // while this loop runs and every old child gets destroyed; the panel added below is
             // not part of that count.
             for (int i = 0; i < m_ChildUI.transform.childCount; i++)
             {
                 UnityEngine.Object.Destroy(m_ChildUI.transform.GetChild(i).gameObject);
             }
             m_BtnPaiHangBang.GetComponent<UISprite>().spriteName = "Tips_Button_Light";
             m_BtnPaiHangJiangLi.GetComponent<UISprite>().spriteName = "Tips_Button_Normal";
             m_Title.text = TMLocalization.Get("STR_PAIXING645");
             var rankAwa = Resources.Load(UIConst.UI_KuaFuZhanPaiHangBang_PATH) as GameObject;
             GameObject obj = NGUITools.AddChild(m_ChildUI, rankAwa);
             // The depth is the ChildUI panel depth plus one, so a host depth of 10 gives the list
             // 11 and it draws above the host.
             obj.GetComponent<KuaFuZhanPaiHangBangLogic>().G_ItemScrollView.depth = m_ChildUI.GetComponent<UIPanel>().depth + 1;
         }
         /// <summary>
         /// 排名奖励按钮
         /// </summary>
         void OnBtnPaiHangJiangLiClick(GameObject go)
         {
             // This does the same clear and rebuild as the ranking tab, with the lit sprite
             // reversed, a different title key, and the reward prefab, whose component is
             // KuaFuZhanPaiHangAwardLogic.
             for (int i = 0; i < m_ChildUI.transform.childCount; i++)
             {
                 UnityEngine.Object.Destroy(m_ChildUI.transform.GetChild(i).gameObject);
             }
             m_BtnPaiHangBang.GetComponent<UISprite>().spriteName = "Tips_Button_Normal";
             m_BtnPaiHangJiangLi.GetComponent<UISprite>().spriteName = "Tips_Button_Light";
             m_Title.text = TMLocalization.Get("STR_PAIMINGJIANGLI1342");
             var rankAwa = Resources.Load(UIConst.UI_KuaFuZhanPaiHangAward_PATH) as GameObject;
             GameObject obj = NGUITools.AddChild(m_ChildUI, rankAwa);
             obj.GetComponent<KuaFuZhanPaiHangAwardLogic>().G_ItemScrollView.depth = m_ChildUI.GetComponent<UIPanel>().depth + 1;
         }
         /// <summary>
         /// 关闭按钮
         /// </summary>
         void OnCloseBtnClick(GameObject go)
         {
             Close();
         }
    }
}
