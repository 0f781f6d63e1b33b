using System;

/// <summary>
/// 启动流程的下一步 (GameConfigManager.NextStep): 哪一步
/// </summary>
public class NextStepEventArgs : EventArgs
{
    public int StepType;
}

public delegate void NextStepEventHandler(object sender, NextStepEventArgs e);
