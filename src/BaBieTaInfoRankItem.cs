/*
 * Holds the Inspector-assigned label and sprite references for one rank row and has no logic.
 */
using UnityEngine;

public class BaBieTaInfoRankItem : MonoBehaviour
{
    public UILabel rankLb;
    public UISprite rankSp;
    public UILabel nameLb;
    public UILabel damageLb;
}
