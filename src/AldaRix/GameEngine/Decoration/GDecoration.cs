using System;
using AldaRix.GameEngine.Interface;
using UnityEngine;

namespace AldaRix.GameEngine.Decoration
{
    public class GDecoration : IObject
    {
        public string Name { get { return string.Empty; } }
        public GameObject The3DGameObject { get { return null; } }
    }
}
