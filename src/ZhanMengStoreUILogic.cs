/*
 * Declares a class with no fields or behaviour, only an empty public constructor.
 */
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameFramework;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using TMAudio;
using Server.Data;
using AldaRix.GameEngine;

public class ZhanMengStoreUILogic
{
	public ZhanMengStoreUILogic()
	{
	}
}
