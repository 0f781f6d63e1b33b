using UnityEngine;

public class DengLongAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    private void PlayAnimation()
    {
        // This throws if no Animation component is attached.
        Animation t_Com = this.GetComponent<Animation>();
        t_Com.Play("HuoDong_DengLong_XunHuan");
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
