// Stand-in for the GCloud SDK (GCloud): the base of its lazily created singletons. The instance is made
// through the class's own (private) parameterless constructor on first use.
using System;

namespace GCloud
{
    public class Singleton<T> where T : class
    {
        private static T s_Instance;

        private static readonly object s_Lock = new object();

        public static T Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    lock (s_Lock)
                    {
                        if (s_Instance == null)
                        {
                            s_Instance = (T)Activator.CreateInstance(typeof(T), true);
                        }
                    }
                }
                return s_Instance;
            }
        }
    }
}
