/*
 * Gamble builds a fixed table of three activity keys, each mapped to a GambleType and a GambleWay;
 * only "active1" uses the Net way. Dispose empties the table but keeps the dictionary object.
 */
using System.Collections.Generic;
using UnityEngine;

public class GambleActivity
{
    public GambleType type;
    public GambleWay way;

    public GambleActivity(GambleType type, GambleWay way)
    {
        this.type = type;
        this.way = way;
    }
}

public class Gamble
{
    public Dictionary<string, GambleActivity> GambleDatas;

    public Gamble()
    {
        GambleDatas = new Dictionary<string, GambleActivity>();
        GambleDatas.Add("active1", new GambleActivity(GambleType.net1, GambleWay.Net));
        GambleDatas.Add("active2", new GambleActivity(GambleType.active1, GambleWay.Local));
        GambleDatas.Add("active3", new GambleActivity(GambleType.active2, GambleWay.Local));
    }

    public void Dispose()
    {
        if (GambleDatas != null)
            GambleDatas.Clear();
    }
}
