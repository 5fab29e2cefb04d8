/*
 * Data for one match participant, either the local player or an AI opponent. It is filled field by
 * field, from explicit values, or from a server AIData record, with the team and the owner flag
 * supplied by the caller.
 */
using UnityEngine;
using Net;
using rallario;

/// <summary>
/// The underlying values order teams when MatchDataMgr sorts the participant list by teamType.
/// </summary>
public enum TeamType
{
    None = 0,
    Good = 1,
    Bad = 2,
}

public class MatchPlayer {
    public string name;
    public int score;
    public int hp;
    public int damage;
    public int level;
    public int ai_id;
    public int gun_id;
    public int model_id;
    public string icon;
    public TeamType teamType;
    /// <summary>
    /// True only for the local player; MatchDataMgr's fallback-id handling skips such entries.
    /// </summary>
    public bool isOwn;

    public  MatchPlayer()
    {

    }
    public MatchPlayer(string name, int score, int hp,
        int damage, int level, int ai_id, int gun_id,int model_id, TeamType teamType, bool isOwn)
    {
        this.name = name;
        this.score = score;
        this.hp = hp;
        this.damage = damage;
        this.level = level;
        this.ai_id = ai_id;
        this.gun_id = gun_id;
        this.model_id = model_id;
        this.teamType = teamType;
        this.isOwn = isOwn;
    }

    /// <summary>
    /// Copies the stats and ids from the server record as they are. Ids with no table row are
    /// replaced later by MatchDataMgr.
    /// </summary>
    public MatchPlayer(AIData netAIData,TeamType teamType, bool isOwn)
    {
        name = netAIData.name;
        score = netAIData.score;
        hp = netAIData.hp;
        damage = netAIData.damage;
        level = netAIData.level;
        ai_id = netAIData.ai_id;
        gun_id = netAIData.gun_id;
        model_id = netAIData.model_id;
        this.teamType = teamType;
        this.isOwn = isOwn;
    }
}
