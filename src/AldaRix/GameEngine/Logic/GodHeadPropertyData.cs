using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public class GodHeadPropertyData
    {
        public int PropertyId;

        public float PropertyValue;
    }
}
