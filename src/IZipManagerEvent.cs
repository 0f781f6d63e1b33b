using AldaRix.GameEngine.Logic;

/// <summary>
/// 资源包更新的监听者 (UpdateZipManager.AddIZipUpdateHander): told the check result, the totals
/// once the list is ready, and the progress of the download, always on the main thread.
/// </summary>
public interface IZipManagerEvent
{
    void OnCheckZipStateHander(CkeckZipUpdateState state);

    void OnPrepareOkHander(int totalFileCount, long totalFileSize);

    void OnProgressDownloadZipHander(int totalFileCount, int downloadedFileCount, long totalFileSize, long downloadedFileSize, long currentFileSize, long currentFileDownloadSize);
}
