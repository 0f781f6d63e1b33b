/// <summary>
/// 花费提示框的确定/取消回调 (DalbeNo.ShowSpendTipsUI)
/// </summary>
public delegate void TipsCallBack();

/// <summary>
/// 选中个人Boss: 点的那一项和它是否已开放
/// </summary>
public delegate void ChooseGeRenBossCopyBack(GeRenBossItemUI item, bool isOpen);

/// <summary>
/// 副本里任务框切换时的通知 (TaskBoxMiniUILogic.fuBenDelegate)
/// </summary>
public delegate void FuBenDelegate();
