using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using Server.Data;
using UnityEngine;

/// <summary>
/// 角色模型加载数据: who the role is and what it wears, and where its model goes (RoleResLoader).
/// </summary>
public class RoleLoaderData
{
    public int Occupation;
    public int RoleSex;
    public string RoleName;
    public int RoleID;
    public List<GoodsData> GoodsDataList;
    public List<GoodsData> PetList;
    public WingData MyWingData;
    public ShieldData MyShieldData;
    public Dictionary<int, RoleEquipData> RoleEquipPartDataDic;
    public List<SurfaceData> surfaceList;
    public int HunQiSuit;
    public int PKPoint;
    public int? moHunFire;

    /// <summary>
    /// 时装翅膀: above 0 the wing model shown instead of the wing data's.
    /// </summary>
    public int wingResID;
    public GHAStageType ghaStage = GHAStageType.None;

    /// <summary>
    /// 显示它的模型框 and the object the model goes under.
    /// </summary>
    public Modal3DShow modal;
    public GameObject parent;
    public float scale = 1f;
    public Vector3 localPosition = Vector3.zero;
    public Vector3 localEulerAngles = Vector3.zero;
}
