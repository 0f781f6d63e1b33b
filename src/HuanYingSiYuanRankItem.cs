/*
 * Inspector-assigned references for one rank row: labels, sprite, network image and background.
 */
using UnityEngine;

public class HuanYingSiYuanRankItem : MonoBehaviour
{
    public UILabel RankNumLb;
    public UISprite RankSp;
    public UILabel ServerNameLb;

    public ShowNetImage ZhuanZhiNetImg;
    public UILabel RoleNameLb;
    public UILabel MultiKillLb;

    public GameObject Bg;
}
