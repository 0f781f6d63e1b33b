/*
 * Lazily creates a single NotificationCenter on first access of Instance and returns that same
 * object on every later access, without any locking.
 */
namespace MELLALIA.Framework
{
    /// <summary>
    /// 通知中心 (全局唯一)
    /// </summary>
    public class NotificationCenter
    {
        private static NotificationCenter m_Instance;

        public static NotificationCenter Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new NotificationCenter();
                }
                return m_Instance;
            }
        }
    }
}
