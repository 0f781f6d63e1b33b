using UnityEngine;

namespace MELLALIA.Framework
{
    public class NotificationCenter
    {
    }
}
