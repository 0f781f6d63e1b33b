using Server.Data;
using UnityEngine;

/// <summary>
/// 坐骑模型加载数据: the mount (or the exchange mount shown instead), the rider put on it, and the
/// hang point on the mount where the rider sits.
/// </summary>
public class HorseLoadData
{
    /// <summary>
    /// 坐骑上骑手的挂点
    /// </summary>
    public const string RIDE_HANG_POINT = "RidePoint";

    public int mountID;
    public int skinID;
    public int level;
    public bool isRiding;

    /// <summary>
    /// 兑换坐骑: above 0 the mount shown instead of the role's own
    /// </summary>
    public int duiHuanMountID;

    /// <summary>
    /// 骑在上面的角色模型
    /// </summary>
    public GameObject leader;
    public string hangPointName = RIDE_HANG_POINT;

    public void SetData(MountsDataV2 mount)
    {
        if (mount == null)
        {
            return;
        }
        mountID = mount.MountID;
        skinID = mount.UsingSkinID;
        level = mount.Level;
        isRiding = mount.IsRiding;
    }

    /// <summary>
    /// 要显示的坐骑: the exchange mount, else the skin in use, else the mount.
    /// </summary>
    public int ShowMountID
    {
        get
        {
            if (duiHuanMountID > 0)
            {
                return duiHuanMountID;
            }
            return skinID > 0 ? skinID : mountID;
        }
    }
}
