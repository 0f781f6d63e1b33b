/*
 * Reports game session and event data to the GSDK class. Start opens a session once per flag,
 * using the role's zone id, its map code as a string and the server as "IP:port" from game
 * globals. Later Start calls restart the session only in PaTa scenes. End closes the session and
 * clears the flag. Clear only clears the flag. Each event method sends a fixed type code (1, 2, 5,
 * 6 or 7), a success flag and either a success text or the error code as text.
 */
using UnityEngine;

public class GSDKGame
{
  public static void Start()
  {
    if (!isRunStart)
    {
      isRunStart = true;

      int zoneId = AldaRix.GameEngine.Logic.Global.Data.roleData.ZoneID;
      string mapCode = AldaRix.GameEngine.Logic.Global.Data.roleData.MapCode.ToString();
      string serverIP = string.Format("{0}:{1}", AldaRix.GameEngine.Network.GameInstance.Game.GameClient.RemoteIP, AldaRix.GameEngine.Network.GameInstance.Game.GameClient.RemotePort);

      com.tencent.gsdk.GSDK.Start(zoneId, mapCode, serverIP);
    }
    else
    {
      // End clears isRunStart, so the nested Start takes the first branch and reports the current
      // zone, map and server. It does not recurse a second time.
      if (AldaRix.GameEngine.Logic.Global.GetMapSceneUIClass(-1) == AldaRix.GameFramework.Logic.SceneUIClasses.PaTa)
      {
        GSDKGame.End();
        GSDKGame.Start();
      }
    }
  }

  public static void End()
  {
    if (isRunStart)
    {
      com.tencent.gsdk.GSDK.End();
      isRunStart = false;
    }
  }

  /// <summary>
  /// Type 1. A success with state 0 sends "0", and a success with state 1 sends "1-success". A
  /// failure sends the error code, so -3 sends "-3", and the update state is then ignored.
  /// </summary>
  public static void CheckUpdateEvent(bool isSuccess, byte updateState, int errorCode)
  {
    int type = 1;
    bool isOk = isSuccess;
    string str = null;
    if (isSuccess)
    {
      if (updateState == GSDKGame.UPDATE_STATE_NO_UPDATE)
      {
        str = GSDKGame.UPDATE_STATE_NO_UPDATE.ToString();
      }
      else
      {
        str = updateState.ToString() + "-success";
      }
    }
    else
    {
      str = errorCode.ToString();
    }

    com.tencent.gsdk.GSDK.SetEvent(type, isOk, str);
  }

  /// <summary>
  /// Type 2; updateState is not read, only success or the error code.
  /// </summary>
  public static void UpdateEvent(bool isSuccess, byte updateState, int errorCode)
  {
    int type = 2;
    bool isOk = isSuccess;
    string str = null;
    if (isSuccess)
    {
      str = "success";
    }
    else
    {
      str = errorCode.ToString();
    }

    com.tencent.gsdk.GSDK.SetEvent(type, isOk, str);
  }

  /// <summary>
  /// A failure with no code given reports "-1".
  /// </summary>
  public static void GetServerListEvent(bool isSuccess, int errorCode = -1)
  {

    int type = 5;
    bool isOk = isSuccess;
    string str = null;
    if (isSuccess)
    {
      str = "success";
    }
    else
    {
      str = errorCode.ToString();
    }

    com.tencent.gsdk.GSDK.SetEvent(type, isOk, str);
  }

  /// <summary>
  /// Always reports type 6 as a success.
  /// </summary>
  public static void ClickEnterGameEvent()
  {
    int zoneId = AldaRix.GameEngine.Logic.Global.Data.GameServerID;
    int type = 6;
    bool isOk = true;
    string str = "success";

    com.tencent.gsdk.GSDK.SetEvent(type, isOk, str);   
  }

  public static void FirstEnterGameEvent(bool isSuccess, int errorCode = -1)
  {
    int type = 7;
    bool isOk = isSuccess;
    string str = null;
    if (isSuccess)
    {
      str = "success";
    }
    else
    {
      str = errorCode.ToString();
    }

    com.tencent.gsdk.GSDK.SetEvent(type, isOk, str);
  }

  /// <summary>
  /// Resets the flag without calling GSDK.End, so the next Start opens a new session.
  /// </summary>
  public static void Clear()
  {
    isRunStart = false;
  }

  public static void Log(string message)
  {

  }

  public const bool IS_ENABLE = true;

  public const bool IS_ENABLE_LOG = false;

  /// <summary>
  /// Of these update states, only UPDATE_STATE_NO_UPDATE is read here, by CheckUpdateEvent.
  /// </summary>
  public const byte UPDATE_STATE_NO_UPDATE = 0;

  public const byte UPDATE_STATE_RESOURCES_UPDATE = 1;

  public const byte UPDATE_STATE_PACKAGE_UPDATE = 2;

  public const byte UPDATE_STATE_YING_YONG_BAO_UPDATE = 3;

  public const byte UPDATE_STATE_OTHER = 4;

  /// <summary>
  /// Set only by Start and cleared by End and Clear; it decides whether Start opens or restarts.
  /// </summary>
  private static bool isRunStart;
};
