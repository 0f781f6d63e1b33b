namespace AldaRix.UIEngine
{
    /// <summary>
    /// 模块接口: a module that the game starts, ticks every frame and releases on exit.
    /// </summary>
    public interface InterfaceModule
    {
        void Init();

        void Tick(float deltaTime);

        void Release();

        void OnLevelLoaded();
    }
}
