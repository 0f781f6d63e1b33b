using UnityEngine;

/// <summary>
/// Its Start logs an error naming this script as one that should not exist; Update does nothing.
/// </summary>
public class CreateRoleUIAgainNewObj : MonoBehaviour {

    public float delayTime;

    float elapsedTime = 0;
    public GameObject toBeActiveGameObj;
    public int maxDoneNum = 0;
    public int haveDone = 0;

    public Vector3 v = new Vector3();

	// Use this for initialization
	void Start () {

        Debug.LogError("不应该存在的脚本CreateRoleUIAgainNewObj", gameObject);
	}
	
	// Update is called once per frame
	void Update () {

        

	}
}
