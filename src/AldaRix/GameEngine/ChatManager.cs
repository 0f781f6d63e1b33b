using UnityEngine;

namespace AldaRix.GameEngine
{
    public class ChatManager
    {
    }
}
