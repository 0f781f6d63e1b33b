/*
 * Shows one boss entry in a selectable list. InitBossData stores the selection callback and paints
 * the name, frame and icon in colour or grey depending on data.isOpen. OnClick passes this item
 * and its open state to the callback, and ChooseCopyState and RefreshRedPoint toggle markers that
 * only turn on for open entries.
 */
using UnityEngine;
using AldaRix.GameEngine;
public class GeRenBossItemUI : MonoBehaviour {
    public UILabel CopyName;
    public GameObject ChooseState;
    public GameObject HongDian;
    public ShowNetImage Icontexture;
    [HideInInspector]
    public GeRenBossData data;
    [HideInInspector]
    public bool isChoose;

    private ChooseGeRenBossCopyBack back;
    //新增红点消息
    public GameObject m_redPoint;

    void Start () {
	}
	
	void Update () {
	
	}


    public void InitBossData(ChooseGeRenBossCopyBack call )
    {
        // A null callback keeps any callback stored earlier.
        if (call != null)
        {
            back = call;
        }
        if (data != null)
        {
            CopyName.text = data.data.BossName;

            if (data.isOpen)
            {
                GetComponent<UISprite>().spriteName = "BOSS_color";
                CopyName.applyGradient = true;
                CopyName.color = new Color(1f, 1f, 1f);

                Icontexture.Texture.color = new Color(1f, 1f, 1f, 1f);
                Icontexture.Texture.GrayScale = false;
            }
            else
            {
                GetComponent<UISprite>().spriteName = "BOSS_hui";
                CopyName.applyGradient = false;
                // Locked names use flat grey 0x878787 with no gradient.
                CopyName.color = DalbeNo.HexToColorEx(0x878787);
                Icontexture.Texture.GrayScale = true;
            }


            if(data.bossData != null)
            {
                Icontexture.ShowImage(AldaRix.GameEngine.Logic.PathUtils.GetBossIconString(data.bossData.PicCode));
                Icontexture.GetComponent<UITexture>().MakePixelPerfect();
                Icontexture.enabled = true;
            }
        }


    }

    void OnClick()
    {

        if(back != null)
        {
            // data is read whenever a callback is stored, so it must be set before clicks arrive.
            back(this, data.isOpen);
        }
    }

    public void ChooseCopyState(bool b)
    {

        if (b&&data.isOpen)
        {
            ChooseState.SetActive(true);
            isChoose = true;
        }
        else {
            ChooseState.SetActive(false);
            isChoose = false;
        }
    }

    public void RefreshRedPoint(bool canEnter)
    {
        m_redPoint.SetActive(data.isOpen && canEnter);
    }
}
