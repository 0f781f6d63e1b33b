using UnityEngine;
using AldaRix.UIEngine;
using log4net;
using AldaRix.GameFramework;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using TMAudio;
using Server.Data;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Event;
using AldaRix.GameEngine.Event.Internal;
using Client_Protobuf_Csharp;
using Client_Protobuf_Csharp.Client_GS_Protocol_Packet;
using UnityEngine.UI;

/// <summary>
/// Has only a parameterless constructor and no members of its own.
/// </summary>
public class ZhanMengStoreUILogic
{
	public ZhanMengStoreUILogic()
	{
	}
}
