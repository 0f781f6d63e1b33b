/*
 * Declares a class with no state or behaviour beyond an empty public constructor.
 */
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameFramework;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using TMAudio;
using Server.Data;
using AldaRix.GameEngine;

public class QiYuStoreUILogic 
{
	public QiYuStoreUILogic()
	{
	}
}
