/// <summary>
/// 鼠标左键抬起事件
/// </summary>
public delegate void MouseLeftButtonUpEventHandler(object sender, AldaRix.GameEngine.MouseEvent e);
