/*
 * A list entry showing a named item with progress, an icon loaded by goods id, and a three-state
 * action button. Setting GuoShiBtnStatePro restyles the button and the red point; setting _ID
 * looks up the goods config to pick the icon.
 */
using UnityEngine;
using AldaRix.GameEngine;

public class MiJiItem : MonoBehaviour {
	
	public UILabel _Name;
	public UILabel _BarJinDu;
	public UISlider _ProgressBar;
	private int id;
	public TMButton _UserBtn;
	public UILabel _UserLabel;
	public UISprite _UserBackground;
	public ShowNetImage Icon;
	public  GameObject redPoint;
	public int MaxVal;
	public double  CurVal;
	private GuoShiBtnState m_GuoShiBtnState;
	public GuoShiBtnState GuoShiBtnStatePro
	{
		get
		{
			return  m_GuoShiBtnState;
		}
		set
		{

			m_GuoShiBtnState = value;
			// The red point is shown only in the Use state.
			if(redPoint != null)
			{
				redPoint.SetActive(m_GuoShiBtnState == GuoShiBtnState.Use);
			}

			// Each state puts one sprite on normal, hover, pressed and background. Use and Disable
			// share the same label text, and any other value leaves the visuals unchanged.
			switch (m_GuoShiBtnState) 
			{
			case GuoShiBtnState.Use:
				_UserBtn.normalSprite = "AnNiu01_2ZI";
				_UserBtn.hoverSprite = "AnNiu01_2ZI";
				_UserBtn.pressedSprite = "AnNiu01_2ZI";
				_UserBackground.spriteName = "AnNiu01_2ZI";
				_UserLabel.text = TMLocalization.Get(eLocalizeString.STR_Tips_ShiYong);
				break;
			case GuoShiBtnState.Get:
				_UserBackground.spriteName = "AnNiu02_2ZI";
				_UserBtn.normalSprite = "AnNiu02_2ZI";
				_UserBtn.hoverSprite = "AnNiu02_2ZI";
				_UserBtn.pressedSprite = "AnNiu02_2ZI";
				_UserLabel.text = TMLocalization.Get(eLocalizeString.STR_HUOQU908);
				break;
			case GuoShiBtnState.Disable:
				_UserBackground.spriteName = "AnNiu04_2Hui";
				_UserBtn.normalSprite = "AnNiu04_2Hui";
				_UserBtn.hoverSprite = "AnNiu04_2Hui";
				_UserBtn.pressedSprite = "AnNiu04_2Hui";
				_UserLabel.text = TMLocalization.Get(eLocalizeString.STR_Tips_ShiYong);
				break;
			}
		}
	}

	public int _ID{
		get{return id;}
		set{
			id = value;
			if(Icon != null)
			{
				GoodVO goodVO = ConfigVO<GoodVO>.Instance.GetData(value);
				if(goodVO != null)
				{
					string icon = goodVO.IconCode;
	                // Loads the icon by its IconCode from the goods image path.
	                Icon.URL = string.Format("NetImages/GameRes/MU2Images/Goods/{0}.png", icon);
				}
				else
				{
					// With no config entry, the URL is left as it was and the sprite on Icon is
					// enabled instead.
					UISprite ICONpic = Icon.GetComponent<UISprite>();
					if(ICONpic != null)
					{
						ICONpic.enabled = true;
					}
				}
			}
		}
	}

    void Awake()
    {
       
    }
}
