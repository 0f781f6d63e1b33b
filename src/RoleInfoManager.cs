/*
 * Lazily created single instance holding two HUD switches and helpers that show or hide a sprite's
 * bars.
 */
using AldaRix.GameEngine.GameCore;
using UnityEngine;

public class RoleInfoManager
{

    private static RoleInfoManager m_Instance;

    public static RoleInfoManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new RoleInfoManager();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// 显示自己和别人头上的信息
    /// </summary>
    public bool EnabelLeaderHUD = true;
    public bool EnableOtherRoleHUD = true;

    /// <summary>
    /// 角色 sprite 的血条 (show 时显示)
    /// </summary>
    public void UpdateRoleLife(GSprite sprite, bool show)
    {
        if (sprite == null)
        {
            return;
        }
        // The bar shows when show is true and either switch is on. It is hidden when show is false
        // or both switches are off.
        if (show && (EnabelLeaderHUD || EnableOtherRoleHUD))
        {
            sprite.ShowLifeBar();
        }
        else
        {
            sprite.HideLifeBar();
        }
    }

    /// <summary>
    /// 角色 sprite 的圣盾条
    /// </summary>
    public void UpdateRoleHolyShield(GSprite sprite, bool hide = false)
    {
        // Passing hide as true returns without touching the bar; it does not hide it.
        if (sprite == null || hide)
        {
            return;
        }
        sprite.ShowHolyShieldBar();
    }
}
