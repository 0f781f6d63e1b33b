/*
 * Defines one sub-entry row. It shows a target record's name, returns that record for type
 * matching, and keeps fubenItem pointing at its owning group row so sibling highlights can be
 * cleared together.
 */
using UnityEngine;
using Server.Data;

public class TeamTargetFubenSubItem : MonoBehaviour
{
    public GameObject selectGo;
    public UILabel nameLb;

    private TeamTargetListVO m_Datas;
    public TeamTargetFubenItem fubenItem;

    public void SetData(TeamTargetListVO vo)
    {
        m_Datas = vo;
        this.nameLb.text = vo.NameStr;

        this.SetSelect(false);
    }

    public TeamTargetListVO GetData()
    {
        return this.m_Datas;
    }

    public void SetSelect(bool isSelect)
    {
        this.selectGo.SetActive(isSelect);
    }
}
