using UnityEngine;

using Server.Data;

using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Network;
using TMTools = global::TMTools;

/// <summary>
/// Marks an inscription slot by PlaceID and holds the goods currently in it.
/// </summary>
public class MingWenPlace : MonoBehaviour
{
    public int PlaceID;
    public GoodsData NowGoodsData;

	// Use this for initialization
	void Start()
    {

    }
	
	// Update is called once per frame
	void Update()
    {
	
	}
}
