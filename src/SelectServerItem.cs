/*
 * Row in a server-selection list. Init wires the button to raise DPSelectedItem with the current
 * server record, hides the badges and caches the starting positions of the "new" and "suggested"
 * badges. RefreshUI then stores a record, writes its name, picks the status sprite and lays out
 * the backgrounds and badges. Init must run before RefreshUI, because SetState moves badges back
 * to the cached positions. The role flag comes from ServerRoleInfo, which holds server ids saved
 * locally.
 */
using AldaRix.UIEngine;
using AldaRix.GameFramework.Logic;
using UnityEngine;
using Server.Data;

public class SelectServerItem : MonoBehaviour
{
    public UISprite m_SpriteNew;
    public UISprite m_SpriteSuggest;
    public UISprite m_SpriteRoleFlag;
    public TMButton m_SelfBtn;
    public TextBlock m_txtServerName;
    public TextBlock m_txtState;
    public UISprite m_BackNormal;
    public UISprite m_BackWeiHu;
    public UISprite m_StateSP;
    public UISprite m_PeopleSp;
    public DPSelectedItemEventHandler DPSelectedItem;

    private BuffServerInfo ServerInfo;
    private Vector3 vectorStateNew;
    private Vector3 vectorStateSuggest;
    /// <summary>
    /// 获取当前Item以及挂载的服务器数据
    /// </summary>
    public BuffServerInfo mServerInfo { get { return ServerInfo; } }

    public void Init()
    {
        // The handler reads ServerInfo when clicked, not when wired, so it sends the latest
        // record.
        if (null != m_SelfBtn)
            m_SelfBtn.MouseLeftButtonUp = delegate(GameObject e)
            {
                if (this.DPSelectedItem != null)
                {
                    DPSelectedItemEventArgs dpSelectedItemEventArgs = new DPSelectedItemEventArgs();
                    dpSelectedItemEventArgs.ID = 1;
                    dpSelectedItemEventArgs.Data = ServerInfo;
                    this.DPSelectedItem(this, dpSelectedItemEventArgs);
                }
            };
        if (null != m_PeopleSp)
        {
            NGUITools.SetActive(m_PeopleSp.gameObject, false);
        }
        if (m_SpriteNew != null)
        {
            m_SpriteNew.gameObject.SetActive(false);
        }
        if (m_SpriteSuggest != null)
        {
            m_SpriteSuggest.gameObject.SetActive(false);
        }
        if (m_SpriteRoleFlag != null)
        {
            m_SpriteRoleFlag.gameObject.SetActive(false);
        }
        // This line and the two atlas calls below use m_BackWeiHu, m_SpriteNew and m_SpriteSuggest
        // without null checks, so these fields must be assigned.
        m_BackWeiHu.gameObject.SetActive(false);
        // Positions are captured here, before SetState moves any badge, so they record the layout
        // as authored.
        if (m_SpriteNew != null)
        {
            vectorStateNew = m_SpriteNew.transform.localPosition;
        }
        if (m_SpriteSuggest != null)
        {
            vectorStateSuggest = m_SpriteSuggest.transform.localPosition;
        }

        NetAtlasManagerEx.SetAtlasAndSprite(m_SpriteNew.gameObject, "local_Atlas", "New");
        NetAtlasManagerEx.SetAtlasAndSprite(m_SpriteSuggest.gameObject, "local_Atlas", "Jian");
    }

    public void RefreshUI(BuffServerInfo serverInfoVO)
    {
        ServerInfo = serverInfoVO;
        m_txtServerName.text = serverInfoVO.strServerName;
        ServerNum(serverInfoVO);
        LabelState = 0;
        SetState(serverInfoVO);


    }

    public void ServerNum(BuffServerInfo info)
    {
        // This mapping differs from the two list items: 4 gives "yongji", 1 to 3 give "baoman",
        // and 5 and 6 give "tongchang". Any other value, such as 0 or 8, shows "tongchang".
        int state = info.nStatus;
        switch (state)
        {
            case 7:
                m_StateSP.spriteName = "weihu";
                break;
            case 6:
                m_StateSP.spriteName = "tongchang";
                break;
            case 5:
                m_StateSP.spriteName = "tongchang";
                break;
            case 4:
                m_StateSP.spriteName = "yongji";
                break;
            case 3:
                m_StateSP.spriteName = "baoman";
                break;
            case 2:
                m_StateSP.spriteName = "baoman";
                break;
            case 1:
                m_StateSP.spriteName = "baoman";
                break;
            default:
                if (info.newstatus == "1")//完美服（0）畅通服（1） 
                    m_StateSP.spriteName = "tongchang";
                else
                    m_StateSP.spriteName = "tongchang";
                break;
        }
    }

        /// <summary>
        /// The method starts by hiding both backgrounds and both badges, so each call rebuilds the
        /// layout from nothing instead of adding to the previous record's state.
        /// </summary>
        private void SetState(BuffServerInfo info)
        {
            int state = info.nStatus;
            m_BackNormal.gameObject.SetActive(false);
            if (m_SpriteSuggest != null)
            {
                m_SpriteSuggest.gameObject.SetActive(false);
            }
            m_BackWeiHu.gameObject.SetActive(false);
            if (m_SpriteNew != null)
            {
                m_SpriteNew.gameObject.SetActive(false);
            }
            if (m_SpriteRoleFlag != null)
            {
                // The flag is shown only when ServerRoleInfo has this server's id saved.
                m_SpriteRoleFlag.gameObject.SetActive(ServerRoleInfo.Instance.RmsIsHaveServerData(info.nServerID));
            }

            if (state == 7)
            {
                m_BackWeiHu.gameObject.SetActive(true);
                ServerNum(info);
            }
            else
            {
                m_BackNormal.gameObject.SetActive(true);
            }

            // The suggested and new flags force the normal background on after the status choice.
            // A status 7 server flagged new or suggested therefore shows both backgrounds.
            if (info.suggeststatus == "1")
            {
                m_BackNormal.gameObject.SetActive(true);
                if (m_SpriteSuggest != null)
                {
                    m_SpriteSuggest.gameObject.SetActive(true);
                }
            }

            if (info.newstatus == "1")
            {
                m_BackNormal.gameObject.SetActive(true);
                if (m_SpriteNew != null)
                {
                    m_SpriteNew.gameObject.SetActive(true);
                }
            }
            // With both flags set, each badge returns to its own cached spot. With only one set,
            // that badge is moved to the "new" badge's spot. For example, suggeststatus "1" with
            // newstatus "0" puts the suggested badge where the new badge was authored.
            bool bIsDouble = (info.suggeststatus == "1" && info.newstatus == "1");
            if (bIsDouble)
            {
                if (m_SpriteNew != null)
                {
                    m_SpriteNew.transform.localPosition = vectorStateNew;
                }
                if (m_SpriteSuggest != null)
                {
                    m_SpriteSuggest.transform.localPosition = vectorStateSuggest;
                }
            }
            else
            {
                if (info.suggeststatus == "1")
                {
                    if (m_SpriteSuggest != null)
                    {
                        m_SpriteSuggest.gameObject.transform.localPosition = vectorStateNew;
                    }
                }
                else if (info.newstatus == "1")
                {
                    if (m_SpriteNew != null)
                    {
                        m_SpriteNew.gameObject.transform.localPosition = vectorStateNew;
                    }
                }
            }
        }


        public int LabelState
        {
            set
            {
                if (value == 0)
                {
                }

            }
        }


        /// <summary>
        /// 将要截取的字符串参数
        /// </summary>
        /// <param name="str">将要截取的字符串参数</param>
        /// <returns>转换完成后的字符串</returns>
        private string GetBtnLabelColorStr(string str, bool bPress = true)
        {

            // The method drops every character from a '[' through the next ']', then wraps the
            // rest in a grey colour tag. For example, "[ff0000]Hot[-]" becomes "Hot", and the
            // method returns "[878787]Hot[-]".
            string content = string.Empty;//转换后的字符串
            bool isInRang = false;
            for (int i = 0; i < str.Length; i++)
            {

                // '[' is tested before the copy and ']' after it, so both brackets are dropped
                // along with what lies between them. A '[' with no closing ']' drops the rest of
                // the string.
                if ("[" == str[i].ToString())
                {
                    isInRang = true;
                }
                if (!isInRang)
                {
                    content += str[i].ToString();

                }
                if ("]" == str[i].ToString())
                {
                    isInRang = false;
                }

            }
            if (!bPress)
            {
                return "[878787]" + content + "[-]";
            }
            return "[878787]" + content + "[-]";//添加转换样式
        }
}
