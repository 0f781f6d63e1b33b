using UnityEngine;

/// <summary>
/// Holds the references to one leaderboard row's widgets. Only one of G_MingCiIcon and G_MingCiNum
/// is shown at a time.
/// </summary>
public class PaiHangBangitem : MonoBehaviour
{
    public UISprite G_MingCiIcon;
    public UILabel G_MingCiNum;
    public ShowNetImage G_icon;
    public ShowNetImage G_Profession;    
    public UILabel G_playername;
    public UILabel G_zhanMengLb;
    public UILabel G_PlayerZhanLi;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
