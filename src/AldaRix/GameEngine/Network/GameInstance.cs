/*
 * Holds the one shared TCPGame, created when the class is first used.
 */
using System;

namespace AldaRix.GameEngine.Network
{
    /// <summary>
    /// 当前与游戏服务器的连接
    /// </summary>
    public static class GameInstance
    {
        public static TCPGame Game = new TCPGame();
    }
}
