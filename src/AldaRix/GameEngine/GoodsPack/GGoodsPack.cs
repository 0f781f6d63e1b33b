using System;
using AldaRix.GameEngine.Interface;
using UnityEngine;

namespace AldaRix.GameEngine.GoodsPack
{
    public class GGoodsPack : IObject
    {
        public string Name { get { return string.Empty; } }
        public GameObject The3DGameObject { get { return null; } }
    }
}
