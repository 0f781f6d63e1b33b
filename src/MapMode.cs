/*
 * Fills the map-type help panel: each of the four map labels gets three localized lines joined by
 * newlines, and the title gets one string.
 */
using UnityEngine;

public class MapMode : MonoBehaviour {

	public UILabel NorMalMap;
	public UILabel SportsMap;
	public UILabel PKMap;
	public UILabel SafetyMap;
	public UILabel TitleName;
	// Use this for initialization
	void Start () {
		InitStr();
	}
	
	/// <summary>
	/// Public and idempotent, so it can be called again to rewrite all five labels.
	/// </summary>
	public void InitStr()
	{

		NorMalMap.text = TMLocalization.Get(eLocalizeString.STR_PUTONGDITU3043) + "\n" + 
			TMLocalization.Get(eLocalizeString.STR_ZAICITUJIBAIQI161) + "\n" + 
				TMLocalization.Get(eLocalizeString.STR_BEIJIBAIWANJIAYOU162);
		SportsMap.text = TMLocalization.Get(eLocalizeString.STR_JINGJIDITU3046) + "\n" +  
			TMLocalization.Get(eLocalizeString.STR_ZAICITUJIBAIQI163) + "\n" + 
				TMLocalization.Get(eLocalizeString.STR_BEIJIBAIWANJIABU164);
		// Reuses the key for SportsMap's second line and the key for NorMalMap's third line.
		PKMap.text = TMLocalization.Get(eLocalizeString.STR_DUIZHANDITU165) + "\n" +  
			TMLocalization.Get(eLocalizeString.STR_ZAICITUJIBAIQI163) + "\n" + 
				TMLocalization.Get(eLocalizeString.STR_BEIJIBAIWANJIAYOU162);
		SafetyMap.text = TMLocalization.Get(eLocalizeString.STR_ANQUANDITU3050) + "\n" + 
			TMLocalization.Get(eLocalizeString.STR_ZAIBENDITUBUKE3051) + "\n" + 
				TMLocalization.Get(eLocalizeString.STR_ZAIBENDITUBEIGUAI166);
		TitleName.text = TMLocalization.Get(eLocalizeString.STR_DITUSHUOMING1655);
	}
}
