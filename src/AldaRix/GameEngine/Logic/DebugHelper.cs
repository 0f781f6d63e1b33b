/*
 * Builds plain-text debug output. ShowAllObjects walks the ObjectsManager dictionary and writes
 * one line per non-null entry with its key, plus its world position when it has a 3D GameObject.
 * It ends with a count line. GetExceptionStack returns the current call stack as a string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using AldaRix.GameEngine.Interface;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 调试帮助: 场景对象列表 (聊天里的 -ol 指令), 当前的调用栈
    /// </summary>
    public static class DebugHelper
    {
        /// <summary>
        /// ObjectsManager 中的对象, 每行一个: 名字 和 位置
        /// </summary>
        public static string ShowAllObjects()
        {
            StringBuilder sb = new StringBuilder();
            int count = 0;
            // A dictionary enumerator throws if the collection changes between MoveNext calls, so
            // nothing may add or remove objects while this loop runs.
            Dictionary<string, IObject>.Enumerator e = ObjectsManager.GetEnumerator();
            while (e.MoveNext())
            {
                IObject obj = e.Current.Value;
                if (null == obj)
                {
                    // Null entries are skipped and not counted, so count can be smaller than the
                    // dictionary size.
                    continue;
                }
                sb.Append(e.Current.Key);
                // Objects without a 3D GameObject get only their key on the line.
                if (null != obj.The3DGameObject)
                {
                    sb.Append(' ').Append(obj.The3DGameObject.transform.position);
                }
                sb.Append('\n');
                count++;
            }
            // An empty manager yields just "count: 0".
            sb.Append("count: ").Append(count);
            return sb.ToString();
        }

        public static string GetExceptionStack()
        {
            // Environment.StackTrace shows where this method is called, not where an exception was
            // thrown, and it includes this method's own frame.
            return Environment.StackTrace;
        }
    }
}
