/*
 * Static helpers over Unity GameObjects and Transforms. They create components from prefabs, clone
 * and parent objects, and search the transform tree or change layers in it recursively. They also
 * raycast from the main camera to pick objects, or downward to find the ground. Parenting through
 * AddChild puts the child subtree on the parent's layer, so layer-masked raycasts treat it like
 * the parent. GObjectOwner components on models let a raycast hit be mapped back to its scene
 * object by walking up through the parents.
 */
using System;
using AldaRix.GameEngine.Interface;
using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 引擎对象的辅助函数: 创建, 查找, 挂接, 层, 点选
    /// </summary>
    public static class U3DUtils
    {
        /// <summary>
        /// 新建一个带T组件的对象; 给了预设路径时从资源加载预设再取(或加上)T组件
        /// </summary>
        public static T NEW<T>(string prefabPath = "") where T : Component
        {
            GameObject go = null;
            // An empty path skips loading and goes straight to a bare object.
            if (!string.IsNullOrEmpty(prefabPath))
            {
                UnityEngine.Object prefab = Resources.Load(prefabPath);
                if (null != prefab)
                {
                    // The as-cast gives null when the loaded asset is not a GameObject; that falls
                    // back to a new empty object named after T.
                    go = UnityEngine.Object.Instantiate(prefab) as GameObject;
                }
            }
            if (null == go)
            {
                go = new GameObject(typeof(T).Name);
            }
            // Reuses a T already on the prefab so the component is not added twice.
            T component = go.GetComponent<T>();
            if (null == component)
            {
                component = go.AddComponent<T>();
            }
            return component;
        }

        /// <summary>
        /// 对象上的T组件, 对象为null时为null
        /// </summary>
        public static T AS<T>(GameObject go) where T : Component
        {
            if (null == go)
            {
                return null;
            }
            return go.GetComponent<T>();
        }

        /// <summary>
        /// 把child挂到parent下, 用parent的层; resetPosition/resetScale时位置归零, 缩放为1
        /// </summary>
        public static void AddChild(GameObject parent, GameObject child, bool resetPosition = true, bool resetScale = true)
        {
            if (null == parent || null == child)
            {
                return;
            }
            // Assigning transform.parent keeps the child's world placement. With both flags false
            // the child stays where it was in the world, and only its local values change.
            child.transform.parent = parent.transform;
            if (resetPosition)
            {
                child.transform.localPosition = Vector3.zero;
                // Rotation is reset under the resetPosition flag too; resetScale does not touch
                // it.
                child.transform.localRotation = Quaternion.identity;
            }
            if (resetScale)
            {
                child.transform.localScale = Vector3.one;
            }
            // Applies the parent's layer to the whole child subtree, with no names excluded.
            ReplaceLayerInChildren(child, parent.layer, null);
        }

        /// <summary>
        /// 复制template, 挂到parent下(位置和缩放与template相同)
        /// </summary>
        public static GameObject Clone(GameObject parent, GameObject template)
        {
            if (null == template)
            {
                return null;
            }
            GameObject go = UnityEngine.Object.Instantiate(template);
            if (null == go)
            {
                return null;
            }
            // Instantiate appends "(Clone)" to the name; restoring the name keeps lookups by the
            // template's name, such as FindGameObjectByName, working.
            go.name = template.name;
            if (null != parent)
            {
                go.transform.parent = parent.transform;
                // Only the clone's root gets the parent's layer, and its children keep the
                // template's layers, unlike AddChild.
                go.layer = parent.layer;
            }
            // Local values are copied after parenting because setting the parent preserves world
            // placement. The clone therefore sits under parent with the same local position,
            // rotation and scale the template has under its own parent.
            go.transform.localPosition = template.transform.localPosition;
            go.transform.localRotation = template.transform.localRotation;
            go.transform.localScale = template.transform.localScale;
            // The clone is activated even when the template is inactive.
            go.SetActive(true);
            return go;
        }

        /// <summary>
        /// 在root和它下面的所有对象中按名字找
        /// </summary>
        public static GameObject FindGameObjectByName(GameObject root, string name)
        {
            if (null == root || string.IsNullOrEmpty(name))
            {
                return null;
            }
            // The search is depth-first and pre-order: the root is tested first, then each child
            // subtree in child order. The first match in that order is returned, and inactive
            // children are searched too.
            if (root.name == name)
            {
                return root;
            }
            Transform t = root.transform;
            for (int i = 0; i < t.childCount; i++)
            {
                GameObject found = FindGameObjectByName(t.GetChild(i).gameObject, name);
                if (null != found)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// 把对象和它下面的所有对象放到layer层, ignoreNames中的对象(和它下面的)不变
        /// </summary>
        public static void ReplaceLayerInChildren(GameObject go, int layer, string[] ignoreNames = null)
        {
            if (null == go)
            {
                return;
            }
            // An ignored name stops the recursion there, so that object and its whole subtree keep
            // their layers.
            if (null != ignoreNames && Array.IndexOf(ignoreNames, go.name) >= 0)
            {
                return;
            }
            go.layer = layer;
            Transform t = go.transform;
            for (int i = 0; i < t.childCount; i++)
            {
                ReplaceLayerInChildren(t.GetChild(i).gameObject, layer, ignoreNames);
            }
        }

        /// <summary>
        /// 毫秒计时(本地时间, 只用于比较先后和间隔)
        /// </summary>
        public static int GetTimer()
        {
            return Global.GetMyTimer();
        }

        /// <summary>
        /// ARGB颜色转成NGUI文字用的"rrggbb"
        /// </summary>
        public static string ConvertToNguiColor(uint argb)
        {
            // Masks off the alpha and pads to six lower-case hex digits: 0xFFFF8000 gives
            // "ff8000", and 0x000000FF gives "0000ff".
            return string.Format("{0:x6}", argb & 0xFFFFFF);
        }

        /// <summary>
        /// 组件是否可用: 对象在场景中激活, 且(行为组件)已启用
        /// </summary>
        public static bool ComponentIsEnabled(Component component)
        {
            if (null == component || !component.gameObject.activeInHierarchy)
            {
                return false;
            }
            Behaviour behaviour = component as Behaviour;
            // Components that are not a Behaviour, such as Transform, count as enabled whenever
            // their object is active.
            return null == behaviour || behaviour.enabled;
        }

        /// <summary>
        /// 屏幕坐标处点到的layerMask层中的对象, 没有时为null
        /// </summary>
        public static GameObject HitTest(Vector3 screenPosition, int layerMask)
        {
            // Without a main camera nothing can be picked.
            Camera camera = Global.MainCamera;
            if (null == camera)
            {
                return null;
            }
            Ray ray = camera.ScreenPointToRay(screenPosition);
            RaycastHit hit;
            // Only the nearest collider within 1000 units is considered, and it is not filtered by
            // layerMask. A collider on another layer in front therefore blocks the pick.
            if (!Physics.Raycast(ray, out hit, 1000f) || null == hit.collider)
            {
                return null;
            }
            GameObject go = hit.collider.gameObject;
            // Example: layerMask 1 << 8 is 256. An object on layer 8 gives 256 & 256 = 256 and
            // passes, while one on layer 9 gives 0 and is rejected.
            if (0 == (layerMask & (1 << go.layer)))
            {
                return null;
            }
            return go;
        }

        /// <summary>
        /// (x, z)处地面的位置; 没有地面时高度为y
        /// </summary>
        public static Vector3 GetGroundPosition(float x, float z, float y = 0f)
        {
            // Casts downward from 500 above y over 1000 units, covering heights from y + 500 down
            // to y - 500. For x 10, z 20 and y 0, the ray starts at (10, 500, 20).
            Ray ray = new Ray(new Vector3(x, y + 500f, z), Vector3.down);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 1000f))
            {
                // Any collider counts, not only ground, so an object standing over the spot
                // returns the first point hit on it from above.
                return hit.point;
            }
            // With nothing hit, the given y is kept as the height.
            return new Vector3(x, y, z);
        }

        /// <summary>
        /// 引擎对象所属的场景对象(精灵, 掉落的物品包): 从它自己往上找GObjectOwner
        /// </summary>
        public static IObject GetGameObjectOwnerObject(GameObject go)
        {
            Transform t = (null != go) ? go.transform : null;
            while (null != t)
            {
                GObjectOwner owner = t.GetComponent<GObjectOwner>();
                // An owner component whose Owner is null is passed over, and the search continues
                // with the parent.
                if (null != owner && null != owner.Owner)
                {
                    return owner.Owner;
                }
                t = t.parent;
            }
            return null;
        }
    }

    /// <summary>
    /// 挂在场景对象的模型上, 指向它所属的场景对象(点选时用)
    /// </summary>
    public class GObjectOwner : MonoBehaviour
    {
        /// <summary>
        /// Read by GetGameObjectOwnerObject; while it is null, that search keeps going up through
        /// the parents.
        /// </summary>
        public IObject Owner;
    }
}
