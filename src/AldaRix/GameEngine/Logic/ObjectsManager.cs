/*
 * Keeps the current scene's objects in two static maps: every named object by its name, and
 * sprites a second time by role ID. Add writes both maps, and an object with the same name or role
 * ID replaces the earlier entry without destroying it. Remove deletes an entry only if it still
 * holds that same instance, so a newer object stored under the same key survives. Remove destroys
 * decorations and goods packs itself; sprites are destroyed by RemoveSprite or Clear. Clear copies
 * the objects before emptying both maps, then destroys each one by its type.
 */
using System;
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine.Decoration;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameEngine.GoodsPack;
using AldaRix.GameEngine.Interface;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 当前场景中的所有对象: 按名字保存, 精灵另按角色ID保存
    /// </summary>
    public static class ObjectsManager
    {
        /// <summary>
        /// Name to object. Every object passed to Add lands here, sprites included; a later Add
        /// with the same name overwrites the earlier entry without destroying it.
        /// </summary>
        private static Dictionary<string, IObject> s_Objects = new Dictionary<string, IObject>();
        /// <summary>
        /// Role ID to sprite. Only Add fills it, and only for objects that are a GSprite.
        /// </summary>
        private static DictionaryView<int, GSprite> s_Sprites = new DictionaryView<int, GSprite>();

        /// <summary>
        /// 加入场景对象(同名的替换)
        /// </summary>
        public static void Add(IObject obj)
        {
            // An object without a name is ignored completely, so an unnamed sprite is not indexed
            // by role ID either.
            if (null == obj || string.IsNullOrEmpty(obj.Name))
            {
                return;
            }
            s_Objects[obj.Name] = obj;
            GSprite sprite = obj as GSprite;
            if (null != sprite)
            {
                // A second sprite with the same RoleID replaces the first here even if their names
                // differ, while both stay in s_Objects.
                s_Sprites[sprite.RoleID] = sprite;
            }
        }

        /// <summary>
        /// 去掉场景对象(装饰和物品包同时从场景中去掉)
        /// </summary>
        public static void Remove(IObject obj)
        {
            if (null == obj)
            {
                return;
            }
            IObject found;
            // The identity check keeps newer objects safe: if A and then B were added under the
            // name "npc", Remove(A) leaves B in place.
            if (s_Objects.TryGetValue(obj.Name, out found) && found == obj)
            {
                s_Objects.Remove(obj.Name);
            }
            GSprite sprite = obj as GSprite;
            GSprite foundSprite;
            if (null != sprite && s_Sprites.TryGetValue(sprite.RoleID, out foundSprite) && foundSprite == sprite)
            {
                s_Sprites.Remove(sprite.RoleID);
            }
            // Decorations and goods packs are destroyed even when they were not found in the maps.
            // Sprites are not destroyed here, which is why RemoveSprite calls Destroy itself.
            GDecoration deco = obj as GDecoration;
            if (null != deco)
            {
                deco.Destroy();
            }
            GGoodsPack pack = obj as GGoodsPack;
            if (null != pack)
            {
                pack.Destroy();
            }
        }

        public static IObject FindObject(string name)
        {
            IObject obj = null;
            if (!string.IsNullOrEmpty(name))
            {
                // A name that is not stored leaves obj at its null default, so an unknown name
                // returns null, the same as a null or empty name.
                s_Objects.TryGetValue(name, out obj);
            }
            return obj;
        }

        /// <summary>
        /// 按角色ID(怪物ID, NPC的ID)找精灵
        /// </summary>
        public static GSprite FindSprite(int roleID)
        {
            GSprite sprite = null;
            s_Sprites.TryGetValue(roleID, out sprite);
            return sprite;
        }

        /// <summary>
        /// 按怪物的配置ID找第一个怪物精灵
        /// </summary>
        public static GSprite FindSpriteByMonsterID(int monsterID)
        {
            // A linear scan over every sprite. When several monsters share a config ID, the result
            // is whichever one the enumeration reaches first.
            DictionaryView<int, GSprite>.Enumerator it = s_Sprites.GetEnumerator();
            while (it.MoveNext())
            {
                GSprite sprite = it.Current.Value;
                if (sprite is MonsterSprite && sprite.ExtensionID == monsterID)
                {
                    return sprite;
                }
            }
            return null;
        }

        public static GGoodsPack FindGoodsPack(int packID)
        {
            // The lookup goes by the name that GGoodsPack.GetPackName builds from the pack ID, so
            // it finds a pack only if the pack was added under that same name.
            return FindObject(GGoodsPack.GetPackName(packID)) as GGoodsPack;
        }

        /// <summary>
        /// 去掉精灵并从场景中去掉它的对象
        /// </summary>
        public static void RemoveSprite(int roleID)
        {
            GSprite sprite = FindSprite(roleID);
            if (null == sprite)
            {
                return;
            }
            // Remove only takes the sprite out of the maps and does not destroy it, so Destroy
            // follows as a separate step.
            Remove(sprite);
            sprite.Destroy();
        }

        public static Dictionary<string, IObject>.Enumerator GetEnumerator()
        {
            return s_Objects.GetEnumerator();
        }

        public static DictionaryView<int, GSprite>.Enumerator GetSpriteEnumerator()
        {
            return s_Sprites.GetEnumerator();
        }

        /// <summary>
        /// 离开场景时去掉所有对象
        /// </summary>
        public static void Clear()
        {
            // The values are copied before the maps are cleared, and the loop runs over that copy.
            // A change to the maps during a Destroy call cannot disturb the loop.
            List<IObject> objects = new List<IObject>(s_Objects.Values);
            s_Objects.Clear();
            s_Sprites.Clear();
            // Each object is destroyed once, by the first type it matches. Objects of any other
            // type are only dropped from the maps.
            for (int i = 0; i < objects.Count; i++)
            {
                GSprite sprite = objects[i] as GSprite;
                if (null != sprite)
                {
                    sprite.Destroy();
                    continue;
                }
                GDecoration deco = objects[i] as GDecoration;
                if (null != deco)
                {
                    deco.Destroy();
                    continue;
                }
                GGoodsPack pack = objects[i] as GGoodsPack;
                if (null != pack)
                {
                    pack.Destroy();
                }
            }
        }
    }
}
