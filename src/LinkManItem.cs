using UnityEngine;

/// <summary>
/// Contact row holding only a name label. Start does nothing.
/// </summary>
public class LinkManItem : MonoBehaviour {

	public UILabel Name;

	// Use this for initialization
	void Start () {
	
	}
}
