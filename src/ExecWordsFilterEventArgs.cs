using System;

/// <summary>
/// 过滤词检查的结果: ret 大于0为过滤服务的错误码, is_dirty 大于0为含有不能用的词, msg 为过滤后的文字(出错时为错误信息)
/// </summary>
public class ExecWordsFilterEventArgs : EventArgs
{
    public int ret;
    public int is_dirty;
    public string msg;
}

/// <summary>
/// 过滤词检查完成 (WordsFilterMgr.ExecWordsFilter): content 为检查的文字
/// </summary>
public delegate void CheckWordsResultEventHandler(object content, ExecWordsFilterEventArgs result);
