using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 当前关卡里的敌人，LevelObjectMgr 创建时加入、销毁时移除。
/// 用于感知和把事件（如开枪）通知给附近的敌人。
/// </summary>
public class GameZone
{
    private static GameZone s_instance;

    public static GameZone Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new GameZone();
            }
            return s_instance;
        }
    }

    /// <summary>
    /// The list is public. Adding to it directly skips the null cleanup and the duplicate check in
    /// AddEnemy.
    /// </summary>
    public List<Agent> Enemies = new List<Agent>();

    public void AddEnemy(Agent enemy)
    {
        // 上一关卸载场景时销毁的敌人不会经过 RemoveEnemy，在这里去掉
        Enemies.RemoveAll(e => e == null);
        // Adding the same agent twice keeps only one entry.
        if (!Enemies.Contains(enemy))
        {
            Enemies.Add(enemy);
        }
    }

    public void RemoveEnemy(Agent enemy)
    {
        Enemies.Remove(enemy);
    }

    /// <summary>
    /// 给 sender 周围 range 内活着的非友方敌人记下一条关于 agent 的事件，保留 lifeTime 秒
    /// </summary>
    public void SendFactToEnemies(Agent sender, Agent agent, EventTypes eventType, float range, float lifeTime)
    {
        // Squared distances avoid a square root: a range of 10 compares against 100.
        float sqrRange = range * range;
        for (int i = 0; i < Enemies.Count; i++)
        {
            Agent enemy = Enemies[i];
            // The sender, dead enemies and enemies friendly to the sender are skipped. The agent
            // the fact is about is not filtered out.
            if (enemy == sender || !enemy.IsAlive || enemy.IsFriend(sender))
            {
                continue;
            }
            if ((enemy.Position - sender.Position).sqrMagnitude <= sqrRange)
            {
                enemy.AddFactToMemory(eventType, agent, lifeTime, 0f);
            }
        }
    }
}
