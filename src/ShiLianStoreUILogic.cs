/*
 * Declares a class holding only a public OnClosed Action field, which callers can set, and an
 * empty constructor.
 */
using System;
using AldaRix.UIEngine;
using TMAudio;
using System.Security.Cryptography;
using UnityEngine;
using System.Xml.Serialization;
using Server.Data;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework;
using AldaRix.Common;

public class ShiLianStoreUILogic 
{
	public Action OnClosed;

	public ShiLianStoreUILogic()
	{
	}

}
