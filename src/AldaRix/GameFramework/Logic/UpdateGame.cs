/*
 * Fetches a version number from the resource server and, when it is newer than the local one,
 * stores it and reloads the game configs before running NextStep. CheckAndUpdateVersion starts the
 * CheckVersion coroutine on MainGame._current. Finish clears IsUpdating and calls NextStep whether
 * the fetch failed, found nothing newer, or reloaded the configs.
 */
using System;
using System.Collections;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using UnityEngine;

namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// 登录前的灰度更新: 取资源服务器上的版本号(version.txt), 比本地新时重新读入配置, 然后执行NextStep
    /// </summary>
    public class UpdateGame
    {
        /// <summary>
        /// 检查(和更新)完后的下一步
        /// </summary>
        public Action NextStep = null;

        /// <summary>
        /// Set while a check is running, so a second call returns at once and NextStep is not run
        /// twice.
        /// </summary>
        public bool IsUpdating = false;

        public void CheckAndUpdateVersion(bool isGray, bool reload)
        {
            if (IsUpdating)
            {
                return;
            }
            IsUpdating = true;
            if (null != MainGame._current)
            {
                MainGame._current.StartCoroutine(CheckVersion(isGray, reload));
            }
            else
            {
                // With no MainGame to host a coroutine, the check is skipped but NextStep still
                // runs.
                Finish();
            }
        }

        private IEnumerator CheckVersion(bool isGray, bool reload)
        {
            WWW www = new WWW(PathUtils.WebPath(isGray ? "GrayUpdate/version.txt" : "version.txt"));
            yield return www;
            int remoteVersion = 0;
            if (string.IsNullOrEmpty(www.error) && null != www.text)
            {
                // A failed fetch or unparsable text leaves remoteVersion at 0, so a reload happens
                // then only if Context.ResVersion is below 0.
                int.TryParse(www.text.Trim(), out remoteVersion);
            }
            else
            {
                MUDebug.LogWarning("UpdateGame: " + www.error);
            }
            if (remoteVersion > Context.ResVersion)
            {
                Context.ResVersion = remoteVersion;
                if (null != MainGame._current)
                {
                    // Waits for the configs to finish loading, so NextStep never runs against
                    // half-loaded configs.
                    yield return MainGame._current.StartCoroutine(Super.LoadGameConfigs(reload));
                }
            }
            Finish();
        }

        private void Finish()
        {
            IsUpdating = false;
            Action next = NextStep;
            if (null != next)
            {
                next();
            }
        }
    }
}
