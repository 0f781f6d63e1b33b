/*
 * The check runs synchronously: the callback is called before ExecWordsFilter returns. It receives
 * the original content, which may be null, while msg holds the filtered text or the text
 * unchanged.
 */
using AldaRix.GameEngine.Logic;

/// <summary>
/// 屏蔽字检查：用本地的屏蔽字库(filterwords)把文字里的屏蔽字换成 ***，结果立即回调。
/// ret 总为 0(本地检查不会出错)，is_dirty 为 1 表示含有屏蔽字。
/// </summary>
public class WordsFilterMgr
{
    public static void ExecWordsFilter(string content, CheckWordsResultEventHandler callback)
    {
        string text = content ?? string.Empty;
        // The filter words are initialized on every call, before any check.
        Global.InitFilterFieldsForTencent();
        ExecWordsFilterEventArgs result = new ExecWordsFilterEventArgs();
        result.ret = 0;
        result.is_dirty = Global.IncludeReplaceFilterFileds(text) ? 1 : 0;
        // Replacement runs only when a filtered word was found; otherwise msg is the text itself.
        result.msg = result.is_dirty > 0 ? Global.ReplaceFilterFileds(text) : text;
        if (callback != null)
        {
            // The callback gets content, not text, so a null input stays null in the first
            // argument.
            callback(content, result);
        }
    }
}
