/*
 * Creates one player agent through LevelBatchDataCenter and places it at a spawn point.
 * SetPlayerBornPos can preset the position and rotation before Initialize; otherwise the position
 * comes from a scene object named Player. Vector3.zero marks either value as unset.
 */
using UnityEngine;

public class LevelHero
{
    private Agent m_hero;

    Vector3 m_heroBornPosition = Vector3.zero;                      //角色出生坐标
    Vector3 m_heroBornRotation = Vector3.zero;                      //角色出身朝向

    public LevelHero()
    {

    }

    public void Initialize(LevelBatchDataCenter batchDataCenter, int roleId = 1, bool isHero = true)
    {
        PlayerDataComp dc = null;
        if (isHero)
        {
            dc = DataCenter.Instance.GetPlayerDataComp();
            // For the hero, a roleId of 1 is replaced by the stored role ID, and the chosen ID is
            // written back to the player data.
            if (roleId == 1 && dc != null)
                roleId = dc.GetIntValue(PlayerAttribute.RoleID);
            if (dc != null)
                dc.SetIntValue(PlayerAttribute.RoleID, roleId);
        }

        m_hero = batchDataCenter.CreatePlayer(roleId, dc, isHero);
        //把玩家移动到出生处
        if(m_heroBornPosition== Vector3.zero)
        {
            GameObject obj = GameObject.Find("Player");
            if (obj != null)
            {
                m_heroBornPosition = obj.transform.position;
            }
        }
        // The position is kept for later Initialize calls, while the rotation is cleared after one
        // use.
        if (m_heroBornPosition != Vector3.zero)
        {
            m_hero.Transform.position = m_heroBornPosition;
        }

        if (m_heroBornRotation != Vector3.zero)
        {
            m_hero.Transform.eulerAngles = m_heroBornRotation;
            m_heroBornRotation = Vector3.zero;
        }

        Utility_GameObject.AdjustCharacterToLand(m_hero.GameObject);
    }

    public void Uninitialize()
    {
        if(m_hero != null)
        {
            m_hero.UnInitialize();
            m_hero = null;
        }
    }

    public void SetPlayerBornPos(Vector3 p, Vector3 r)
    {
        m_heroBornPosition = p;
        m_heroBornRotation = r;
    }
    public Agent GetHero()
    {
        return m_hero;
    }

    /// <summary>
    /// Requires Initialize first, since m_hero is null before it and after Uninitialize.
    /// </summary>
    public void Realive()
    {
        m_hero.Realive();
    }
}
