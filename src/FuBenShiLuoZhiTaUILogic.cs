/*
 * Full-screen variant of the ActivityShiLuoZhiTaUILogic tower window that supplies its own window
 * type, window level and prefab path, and wires a close button. After base.NotifyTiaozhanData it
 * redraws the floor column from the current layer (at least 1) up to _max floors above it, highest
 * floor first, reusing pooled item objects. Each item slides up one row with a tween, and when the
 * range reaches the last configured floor a tower top object is placed first in the grid.
 */
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using Server.Data;
using System;

public class FuBenShiLuoZhiTaUILogic : ActivityShiLuoZhiTaUILogic
{
    

    TMButton m_CloseBtn;
    string CloseBtn = "CloseBtn";
    GameObject towerTop;

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_FuBenShiLuoZhiTa;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Close()
    {
        base.Close();

    }

    public override void Open()
    {

        // Marked full screen before the base opening logic runs.
        m_bIsFullScreenUI = true;

        base.Open();

    }

    public void NotifyTiaozhanData(int result, int currentLayer, int maxLayer, int saodangNum, int saodangIndex, int isReboot, int myJilu)
    {
        base.NotifyTiaozhanData(result, currentLayer, maxLayer, saodangNum, saodangIndex, isReboot, myJilu);
        int l = currentLayer;
        // The displayed layer is clamped to the number of floor configs, e.g. layer 12 with 10
        // configs shows 10.
        l = l <= m_VoDatas.Count ? l : m_VoDatas.Count;
        m_NameSubLb.text = string.Format(TMLocalization.Get("STR_DICENG5456"),l);

        GameObject go = GetGameObject("boss");
        towerTop = GetGameObject("TowerTop");
        {
        	var dicengObj = GetLabel("NumNow");
			if (dicengObj != null)
			{
				// Layer 0 is shown as floor 1.
				if(l > 0)
					dicengObj.text = l.ToString();
				else
					dicengObj.text = "1";
			}
        }
        if (go != null)
        {
            // Layer 0 uses the first floor's data, as it is shown as floor 1.
            ActivityAllVO vo = m_VoDatas[Math.Max(l, 1) - 1];
            if (vo != null)
            {
                // The boss marker shows when that floor's BossId is not -1.
                go.SetActive(vo.BossId != -1);
            }
            else
            {
                go.SetActive(false);
            }
        }
        // All grid children are hidden first; only the items reused below are shown again.
        for (int i = 0; i < m_Grid.transform.childCount; ++i)
        {
            m_Grid.transform.GetChild(i).gameObject.SetActive(false);
        }


        // Floors kindex through mmax are drawn, e.g. layer 3 with _max 4 and 20 floors draws
        // floors 7 down to 3.
        int kindex = Math.Max(l, 1);

        int mmax = l + _max;
        int oldkindex = l - 1;

        int height = 117;

        int lineCnt = 5;

        bool requiredRepos = false;

		int intItemObjPoolCount = 0;

        // When the range reaches the last floor it is clamped to the floor count, and the tower
        // top takes the first pool slot, so floor items start at pool index 1.
        if (mmax >= m_VoDatas.Count)
        {
            mmax = m_VoDatas.Count;
			towerTop.SetActive(true);
			towerTop.transform.parent = m_Grid.transform;
			towerTop.transform.SetAsFirstSibling();
			intItemObjPoolCount ++;
        }

        for (int i = mmax; i >= kindex; i--)
        {
            GameObject itemObj = ItemObjPool(intItemObjPoolCount);
            intItemObjPoolCount++;
            itemObj.GetComponent<BoxCollider>().enabled = true;
            // Item names carry the floor number and that floor's HuoDongMap, separated by "|".
            itemObj.name = i.ToString() + "|" + m_VoDatas[i - 1].HuoDongMap.ToString();
            itemObj.SetActive(true);

            UILabel label = GetLabel(Num0, itemObj);
            UILabel label1 = GetLabel(Num1, itemObj);
            UISprite US = GetSprite(bg, itemObj);
            UISprite Boss = GetSprite("Boss",itemObj);

            label1.text = i.ToString();
            label.text = "";
            if (m_VoDatas[i - 1].BossId != -1)
            {
                US.spriteName = "PaTa_BOSSBG02";
                Boss.gameObject.SetActive(true);
            }
            else
            {
                US.spriteName = "PaTa_BG02";
                Boss.gameObject.SetActive(false);
            }
            US.MakePixelPerfect();

            // The lowest drawn floor, which is the current one, becomes the chosen item.
            if (i == kindex)
            {
                SetChooseItem(i);


            }

            //变色
            UISprite ChooseStateSprite = GetSprite(ChooseState, itemObj);
            if (ChooseStateSprite != null)
            {
                if (m_VoDatas[i - 1].BossId != -1)
                {
                    ChooseStateSprite.spriteName = "PaTa_BOSSBG01";
                }
                else
                {
                    ChooseStateSprite.spriteName = "PaTa_BG01";
                }

                ChooseStateSprite.MakePixelPerfect();
            }

            // Each item starts one row (117 units) below its slot and tweens up into it, with a
            // delay of 0.01 per floor number, e.g. floor 5 with kindex 3 moves from y 117 to 234
            // after 0.05.
            itemObj.transform.localPosition = new Vector3(0f, height * (i - kindex - 1), 0f);
            TweenPosition tw = itemObj.GetComponent<TweenPosition>();
            if(tw != null)
            {
                tw.from = new Vector3(0f, height * (i - kindex - 1), 0f);
                tw.to = new Vector3(0f, height * (i - kindex), 0f);
                tw.delay = i * 0.01f;
                tw.PlayForward();
            }
            else
            {
                // Items without a TweenPosition are positioned by the grid's Reposition after the
                // loop.
                if (!requiredRepos)
                    requiredRepos = true;
            }

            UIEventListener.Get(itemObj).onClick = ClickItemObj;

            lineCnt--;
        }

        if(requiredRepos)
        {
            m_Grid.Reposition();
        }
    }

    /// <summary>
    /// After the base setup, binds the net image and the close button; the handler closes through
    /// the public UI path, resets and notifies the left public panel if it is open and has a
    /// delegate, then closes and calls DalbeNo.UI with this window type.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_NetPic = GetNetImage("pic");

        m_CloseBtn = GetTMButton(CloseBtn);
        m_CloseBtn.MouseLeftButtonUp = delegate(GameObject obj)
        {
            CloseByPublicUI(null, false, E_UIWindows_Type.NONE);
            if (GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic != null && GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic.bIsOpen && GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic.CloseByPublicUIDelegate != null)
            {
                GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic.ResetDelay();
                GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic.CloseByPublicUIDelegate.Invoke(E_UIWindows_Type.E_UIWindows_PublicUI);
            }

            Close();
            DalbeNo.UI(UIWinowsType(), false, false, true, true, null);
        };

    }

    protected override void InitializeComponent_Local()
    {
        // Local layout values for the hint button, its parent tween target and the help panel
        // background width.
        m_BtnHint.transform.localPosition = new Vector3(33, 187, -300);
        m_BtnHint.transform.parent.GetComponent<TweenPosition>().to = new Vector3(-22, 22, 0);
        m_HelpPanel.transform.Find(bg).GetComponent<UISprite>().width = 660;
    }



    public override string GetPrefabPath()
    {
        return UIConst.UI_FuBen_WANMOTA_PATH;
    }

    /// <summary>
    /// Overridden with an empty body, so this window shows no blur.
    /// </summary>
    protected override void ShowBlur()
    {

    }
}
