using UnityEngine;
using AldaRix.UIEngine;
using log4net;
using AldaRix.GameFramework;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using TMAudio;
using Server.Data;
using AldaRix.GameEngine;
using Client_Protobuf_Csharp;

/// <summary>
/// Holds no state or behaviour of its own; the constructor takes no arguments.
/// </summary>
public class QiYuStoreUILogic 
{
	public QiYuStoreUILogic()
	{
	}
}
