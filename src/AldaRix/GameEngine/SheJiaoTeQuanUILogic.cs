/*
 * Shows a popup that explains the launch privilege for QQ, WeChat or video, drawn over a blurred
 * backdrop. OpenSheJiaoTeQuanHandler picks the variant from the MSDK platform. On QQ with a
 * configured URL it opens that URL and no panel appears. InitializeComponent gets a blur texture
 * for the backdrop when none is set, and the close button releases it and clears it so the next
 * opening gets a new one.
 */
using AldaRix.UIEngine;
using UnityEngine;

namespace AldaRix.GameEngine
{
	public class SheJiaoTeQuanUILogic : TMUIBase
	{
		/// <summary>
		/// None hides both content groups in Show and sets no text.
		/// </summary>
		public enum SheJiaoTeQuanUIType
		{
			None,
			QQ,
			WX,
			Video
		}

		protected const string n_BtnClose = "BtnClose";

		protected const string n_OnClickClose = "OnClickClose";

		protected const string n_Texture = "Texture";

		protected const string n_Texture1 = "Texture1";

		protected const string n_PingTaiIcon = "PingTaiIcon";

		protected const string n_Title = "Title";

		protected const string n_title1 = "title1";

		protected TMButton m_BtnClose;

		protected GameObject m_OnClickClose;

		/// <summary>
		/// Public so it can be assigned in advance; when it is null, InitializeComponent takes the
		/// UITexture on OnClickClose.
		/// </summary>
		public UITexture mBak;

		protected ShowNetImage m_Texture;

		protected ShowNetImage m_Texture1;

		protected UISprite m_PingTaiIcon;

		protected UILabel m_Title;

		protected UILabel m_title1;

		protected GameObject m_VideoTeQuanObj;

		protected GameObject m_QQWXTeQuanObj;

		public override E_UIWindows_Type UIWinowsType()
		{
			return E_UIWindows_Type.E_UIWindow_SheJiaoTeQuan;
		}

		public override E_UIWindow_Level UIWindowLevel()
		{
			return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
		}

		protected override void InitializeComponent(bool bSuccess)
		{
			if (!bSuccess)
			{
				this.Close();
				return;
			}
			this.m_BtnClose = base.GetTMButton("BtnClose");
			this.m_OnClickClose = base.GetGameObject("OnClickClose");
			this.m_Texture = base.GetNetImage("Texture");
			this.m_Texture1 = base.GetNetImage("Texture1");
			this.m_PingTaiIcon = base.GetSprite("PingTaiIcon");
			this.m_Title = base.GetLabel("Title");
			this.m_title1 = base.GetLabel("title1");
			this.m_VideoTeQuanObj = base.GetGameObject("VideoTeQuanObj");
			this.m_QQWXTeQuanObj = base.GetGameObject("QQWXTeQuanObj");
			this.m_BtnClose.MouseLeftButtonUp = new ButtonUpEventHandler(this.OnBtnCloseClick);
			if (this.mBak == null)
			{
				this.mBak = this.m_OnClickClose.GetComponent<UITexture>();
			}
			if (this.mBak.mainTexture == null)
			{
				this.mBak.mainTexture = UIManage.GetInstance().GetBlurUIBackground();
			}
		}

		/// <summary>
		/// Both groups are hidden first so at most one is visible. The QQ and WX types share one
		/// group, and the Video type uses its own group and leaves PingTaiIcon unchanged.
		/// </summary>
		public void Show(SheJiaoTeQuanUILogic.SheJiaoTeQuanUIType uiTeQuanType)
		{
			this.m_QQWXTeQuanObj.SetActive(false);
			this.m_VideoTeQuanObj.SetActive(false);
			switch (uiTeQuanType)
			{
			case SheJiaoTeQuanUILogic.SheJiaoTeQuanUIType.None:
				break;
			case SheJiaoTeQuanUILogic.SheJiaoTeQuanUIType.QQ:
				this.m_QQWXTeQuanObj.SetActive(true);
				this.m_Texture.URL = "NetImages/GameRes/MU2Images/QinPeng/QQ1.png";
				this.m_Texture1.URL = "NetImages/GameRes/MU2Images/QinPeng/QQ2.png";
				this.m_PingTaiIcon.spriteName = "Icon_QQ2";
				this.m_Title.text = TMLocalization.Get("STR_YOUXIZHONGXINQIDONG924");
				this.m_title1.text = TMLocalization.Get("STR_QIDONGLUJINGDAKAI6703");
				break;
			case SheJiaoTeQuanUILogic.SheJiaoTeQuanUIType.WX:
				this.m_QQWXTeQuanObj.SetActive(true);
				this.m_Texture.URL = "NetImages/GameRes/MU2Images/QinPeng/WeiXi1.png";
				this.m_Texture1.URL = "NetImages/GameRes/MU2Images/QinPeng/WeiXi2.png";
				this.m_PingTaiIcon.spriteName = "Icon_WeiXin2";
				this.m_Title.text = TMLocalization.Get("STR_WEIXINYOUXIZHONGXIN6704");
				this.m_title1.text = TMLocalization.Get("STR_QIDONGLUJINGDAKAI6705");
				break;
			case SheJiaoTeQuanUILogic.SheJiaoTeQuanUIType.Video:
				this.m_VideoTeQuanObj.SetActive(true);
				this.m_Texture.URL = "NetImages/GameRes/MU2Images/QinPeng/ShiPin1.png";
				this.m_Texture1.URL = "NetImages/GameRes/MU2Images/QinPeng/ShiPin2.png";
				this.m_Title.text = TMLocalization.Get("STR_TENGXUNSHIPINQIDONG6706");
				this.m_title1.text = TMLocalization.Get("STR_QIDONGLUJINGDAKAI925");
				break;
			}
		}

		/// <summary>
		/// An open panel is closed and loaded again, so the widgets are bound anew on each Open.
		/// </summary>
		public override void Open()
		{
			if (this.isOpen())
			{
				this.Close();
			}
			base.Open();
			this.LoadUIByPath(UIConst.UI_SheJiaoTeQuan_PATH);
			this.OpenForm();
		}

		public override void Close()
		{
			base.Close();
		}

		protected override void OnUILoadFinish(bool bSuccess)
		{
		}

		/// <summary>
		/// The blur texture is released as a RenderTexture and the reference is cleared, so
		/// InitializeComponent fetches a new one the next time.
		/// </summary>
		private void OnBtnCloseClick(GameObject go)
		{
			UIManage.GetInstance().ReleaseBlurSceneBackground(this.mBak.mainTexture as RenderTexture, true);
			this.mBak.mainTexture = null;
			this.Close();
		}

		/// <summary>
		/// On QQ the panel opens only when QQQiDongTeQuanURL is empty, which also logs an error;
		/// with a URL set, that URL is opened and nothing else happens. WeChat always opens the WX
		/// variant, and any other platform opens the Video variant.
		/// </summary>
		public static void OpenSheJiaoTeQuanHandler(bool closeOtherUI)
		{
			SheJiaoTeQuanUILogic sheJiaoTeQuanUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_SheJiaoTeQuan) as SheJiaoTeQuanUILogic;
			SheJiaoTeQuanUILogic.SheJiaoTeQuanUIType uiTeQuanType = SheJiaoTeQuanUILogic.SheJiaoTeQuanUIType.QQ;
			bool openUI = false;
			if (PlatSDKMgr.MsdkPlatform == Msdk.ePlatform.ePlatform_QQ)
			{
				uiTeQuanType = SheJiaoTeQuanUILogic.SheJiaoTeQuanUIType.QQ;
				string qqQiDongTeQuanURL = ConfigSystemParam.GetSystemParamByName("QQQiDongTeQuanURL", true);
				if (string.IsNullOrEmpty(qqQiDongTeQuanURL))
				{
					MUDebug.LogError(new string[]
					{
						"SystemParams.xml字段QQQiDongTeQuanURL QQ启动特权配置错误"
					});
					openUI = true;
				}
				else
				{
					Msdk.WGPlatform.Instance.WGOpenUrl(qqQiDongTeQuanURL);
					openUI = false;
				}
			}
			else if (PlatSDKMgr.MsdkPlatform == Msdk.ePlatform.ePlatform_Weixin)
			{
				uiTeQuanType = SheJiaoTeQuanUILogic.SheJiaoTeQuanUIType.WX;
				openUI = true;
			}
			else
			{
				uiTeQuanType = SheJiaoTeQuanUILogic.SheJiaoTeQuanUIType.Video;
				openUI = true;
			}
			if (openUI)
			{
				DalbeNo.UI(E_UIWindows_Type.E_UIWindow_SheJiaoTeQuan, true, closeOtherUI, true, true, null);
				// The instance is fetched again after opening, since on the very first open it does
				// not exist yet at the top of the method. Show is called only when it reports open.
				sheJiaoTeQuanUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_SheJiaoTeQuan) as SheJiaoTeQuanUILogic;
				if (sheJiaoTeQuanUILogic != null && sheJiaoTeQuanUILogic.isOpen())
				{
					sheJiaoTeQuanUILogic.Show(uiTeQuanType);
				}
			}
		}
	}
}
