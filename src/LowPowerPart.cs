/*
 * Each time the object is enabled, shows one randomly chosen entry from the auto system chat
 * texts.
 */
using UnityEngine;
using AldaRix.GameFramework.Logic;

public class LowPowerPart : MonoBehaviour {

	public UILabel Tips;
	// Use this for initialization
	void OnEnable () {
		int rand  = Random.Range(0,Super.AutoSystemChatItemsArray.Length);
		Tips.text = Super.AutoSystemChatItemsArray[rand];
	}
}
