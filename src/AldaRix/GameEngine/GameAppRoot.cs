/*
 * Entry component that survives scene loads and adds the single MainGame to its own GameObject; a
 * second GameAppRoot adds no second MainGame.
 */
using System;
using UnityEngine;

namespace AldaRix.GameEngine
{
    /// <summary>
    /// 程序入口: 建立游戏主对象(MainGame)
    /// </summary>
    public class GameAppRoot : MonoBehaviour
    {
        public static MainGame m_MainGame = null;

        void Awake()
        {
            DontDestroyOnLoad(gameObject);
            if (null == m_MainGame)
            {
                m_MainGame = gameObject.AddComponent<MainGame>();
            }
        }
    }
}
