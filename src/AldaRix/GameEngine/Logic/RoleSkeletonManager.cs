using System.Collections;
using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 角色骨骼资源: the shared skeletons and animation clips of the role models come in one
    /// bundle, loaded once before the game starts.
    /// </summary>
    public static class RoleSkeletonManager
    {
        public const string SkeletonBundleName = "RoleSkeleton";

        /// <summary>
        /// 预加载骨骼资源包; a failed download is logged and the game goes on without it.
        /// </summary>
        public static IEnumerator PreLoadSkeleton()
        {
            if (Global.IsLoadRoleSkeletonRes)
            {
                yield break;
            }
            WWW www = new WWW(PathUtils.WebPath(SkeletonBundleName + ".unity3d"));
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                MUDebug.LogWarning("RoleSkeletonManager.PreLoadSkeleton: " + www.error);
            }
            else if (null != www.assetBundle)
            {
                AssetBundleManager.AddAssetBundle(SkeletonBundleName, www.assetBundle);
                Global.IsLoadRoleSkeletonRes = true;
            }
        }
    }
}
