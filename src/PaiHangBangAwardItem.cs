using UnityEngine;

//跨服战单个排行榜奖励项
public class PaiHangBangAwardItem : MonoBehaviour
{
    public UISprite G_MinCiIcon;
    public UILabel G_MingCiLabel;
    public UIPanel G_AwardGoodsScrollView;
    public UIGrid G_AwardGoodsGrid;

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
