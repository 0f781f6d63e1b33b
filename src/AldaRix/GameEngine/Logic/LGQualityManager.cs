using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    public class LGQualityManager
    {
    }
}
