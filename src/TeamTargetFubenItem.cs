/*
 * Drives one expandable group row in the team-target list. SetData fills the label and arrow
 * sprite from a group record, the list logic attaches sub-entry rows through AddChild, and the
 * IsOpen setter shows or hides the child grid with a vertical scale tween. The group name comes
 * from a format string whose placeholders are filled with the current map name or with the level
 * bracket that holds the team leader's level. OnTweenFinish hides the grid only after a collapsing
 * tween ends, so the collapse stays visible. SetData clears the child list, so rows added before
 * it drop out of Childs.
 */
using UnityEngine;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;

public class TeamTargetFubenItem : MonoBehaviour
{
    /// <summary>
    /// Arrow sprite names swapped by the IsOpen setter for the collapsed and expanded states.
    /// </summary>
    public static readonly string STATE_CLOSE_STR = "GouMaiJianTouNormal";
    public static readonly string STATE_OPEN_STR = "XiaLaJianTou_Xia2";

    public TweenScale tweenScale;
    public UIGrid grid;

    public GameObject selectGo;
    public GameObject searchingFlagGo;

    public UILabel nameLb;
    public UISprite openStateSpr;

    /// <summary>
    /// Group record given to SetData and handed back by GetData; the list logic reads its type and
    /// OpenSubVODatas to match selections.
    /// </summary>
    private TeamUIManager.TeamTargetItemGroupData m_Data;
    /// <summary>
    /// Starts collapsed and changes only through IsOpen, which returns early when the value is
    /// unchanged.
    /// </summary>
    private bool m_IsOpen = false;

    /// <summary>
    /// Sub-entry components registered by AddChild, in add order; the list logic scans this to find
    /// a selected or searching type.
    /// </summary>
    private List<TeamTargetFubenSubItem> subItems = new List<TeamTargetFubenSubItem>();

    public void SetData(TeamUIManager.TeamTargetItemGroupData data)
    {
        m_Data = data;

        bool isDaShi = false;
        // isDaShi comes back true only when GetGrouName splits a level label over two lines, which
        // needs the smaller font that resizes freely instead of shrinking.
        this.nameLb.text = GetGrouName(data.GroupVOData, ref isDaShi);
        if (isDaShi)
        {
            this.nameLb.fontSize = 18;
            this.nameLb.overflowMethod = UILabel.Overflow.ResizeFreely;
        }
        else
        {
            this.nameLb.fontSize = 20;
            this.nameLb.overflowMethod = UILabel.Overflow.ShrinkContent;
        }

        this.selectGo.SetActive(false);
        this.searchingFlagGo.SetActive(false);

        // The tween runs 0.3 seconds and reports to OnTweenFinish, so a collapsed grid can be
        // hidden once the animation ends.
        this.tweenScale.duration = 0.3f;
        this.tweenScale.AddOnFinished(OnTweenFinish);
        this.openStateSpr.spriteName = STATE_CLOSE_STR;

        this.subItems.Clear();

        // The arrow appears only when the group has sub records, since a group without them has
        // nothing to expand.
        this.openStateSpr.gameObject.SetActive(data.OpenSubVODatas != null && data.OpenSubVODatas.Count > 0);
    }

    /// <summary>
    /// Uses vo.Name as a format string. Type 1 gets the current map name. Otherwise the count of
    /// '{' picks the case, and only exactly two placeholders are filled, from the first "min,max"
    /// pair in vo.Level (pairs split by '|') whose range holds the leader's level. For example,
    /// Level "1,99|100,199" with leader level 120 fills Name with SetLevel(100) and SetLevel(199).
    /// </summary>
    private string GetGrouName(TeamTargetListVO vo, ref bool isDaShi)
    {
        // A missing record yields an empty label.
        if (vo == null) return string.Empty;

        if (vo.type == 1)
        {
            return string.Format(vo.Name, Global.GetCurrentMapName());
        }

        // Splitting "a{0}b{1}" on '{' gives three pieces, so the count is two.
        int mapPlaceHolderCount = vo.Name.Split('{').Length - 1;
        switch (mapPlaceHolderCount)
        {
            case 0:
                {
                    return vo.Name;
                }
            case 1:
                {
                    return vo.Name;
                }
            case 2:
                {
                    string[] strs = vo.Level.Split('|');
                    int roleLv = TeamUIManager.TeamLeaderLv;
                    for (int i = 0; i < strs.Length; i++)
                    {
                        string[] levelStrs = strs[i].Split(',');
                        // Entries that are not exactly a min,max pair are skipped.
                        if (levelStrs.Length != 2) continue;
                        if (roleLv >= Global.SafeConvertToInt32(levelStrs[0])
                            && roleLv <= Global.SafeConvertToInt32(levelStrs[1]))
                        {
                            int min = int.Parse(levelStrs[0]);
                            int max = int.Parse(levelStrs[1]);
                            string levelText = string.Format(vo.Name, Global.SetLevel(min, true, false), Global.SetLevel(max, true, false));
                            //竟然名字有特殊情况，还要搞 ！！！
                            if (min >= 400 || max >= 400)
                            {
                                //屠戮神罚副本确定这种形式 XXX层(1)
                                int leftIndex = levelText.IndexOf('(');
                                int rightIndex = levelText.IndexOf(')');
                                // When either bound reaches 400 and the text has a bracketed part,
                                // the text before it and the bracket go on separate lines; "X(1)"
                                // becomes "X", a line break, then "(1)".
                                if (leftIndex >= 0 && rightIndex >= 0)
                                {
                                    string rt = string.Empty;
                                    rt += levelText.Substring(0, leftIndex);
                                    rt += "\n";
                                    // A length of rightIndex - leftIndex + 1 keeps both brackets;
                                    // any text after ')' is dropped.
                                    rt += levelText.Substring(leftIndex, rightIndex - leftIndex + 1);

                                    isDaShi = true;
                                    return rt;
                                }
                            }

                            return levelText;
                        }
                    }
                    // No bracket held the leader's level, so the raw format string is shown.
                    return vo.Name;
                }
            default:
                {
                    return vo.Name;
                }
        }
    }

    public TeamUIManager.TeamTargetItemGroupData GetData()
    {
        return m_Data;
    }

    /// <summary>
    /// Hides the grid only after a collapse; on expand the setter has already activated it before
    /// the tween.
    /// </summary>
    private void OnTweenFinish()
    {
        if (!this.m_IsOpen)
        {
            this.grid.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Reparents a row that already exists under the grid and records its sub-entry component;
    /// repositionNow makes the grid lay its children out again on its next update.
    /// </summary>
    public void AddChild(GameObject go)
    {
        go.transform.SetParent(this.grid.transform);
        this.subItems.Add(go.GetComponent<TeamTargetFubenSubItem>());
        this.grid.repositionNow = true;
    }

    public List<TeamTargetFubenSubItem> Childs
    {
        get { return this.subItems; }
    }

    public bool IsOpen
    {
        get
        {
            return this.m_IsOpen;
        }
        set
        {
            if (this.m_IsOpen == value) return;

            this.m_IsOpen = value;

            // Without child rows the tween is skipped and only the arrow sprite changes.
            if (this.grid.transform.childCount > 0)
            {
                // The grid is activated for both directions so the closing tween is visible;
                // OnTweenFinish deactivates it afterwards.
                this.grid.gameObject.SetActive(value);

                if (value)
                {
                    // Opening grows Y from 0 to 1; closing swaps from and to, so the same forward
                    // play shrinks it.
                    this.tweenScale.from = new Vector3(1, 0, 1);
                    this.tweenScale.to = Vector3.one;
                    this.tweenScale.ResetToBeginning();
                }
                else
                {
                    this.tweenScale.from = Vector3.one;
                    this.tweenScale.to = new Vector3(1, 0, 1);
                    this.tweenScale.ResetToEnd();
                }
                this.tweenScale.PlayForward();
            }

            this.openStateSpr.spriteName = value ? STATE_OPEN_STR : STATE_CLOSE_STR;
        }
    }

    public void SetSelect(bool isSelect)
    {
        this.selectGo.SetActive(isSelect);
    }
}
