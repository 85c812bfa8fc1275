/*
 * Picks a player prefab path at random, weighted by cumulative thresholds in a sorted table.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// プレイヤーのタイプを返します
/// </summary>
public class LotterPlayerType
{
    Random random;
    SortedDictionary<int, string> table;
    string defaultOnFail;

    public LotterPlayerType()
    {
        this.table = new SortedDictionary<int, string>()
        {
            {25, "Prefab/PlayerWithSword"},
            {40, "Prefab/ShotGanMan"},
            {100,"Prefab/Player"},
        };
        this.defaultOnFail = "Prefab/Player";

        this.random = new Random();
    }

    public string Lot()
    {
        // Next(1, 100) yields 1 to 99, and the keys are walked in ascending order. So 1–25 gives
        // the sword player, 26–40 the shotgun man and 41–99 the default player; for example, 30
        // picks ShotGanMan.
        int randomValue = random.Next(1, 100);

        foreach(int i in this.table.Keys) {
            string retVal;
            if(randomValue <= i && this.table.TryGetValue(i, out retVal)) {
                return retVal;
            }
        }

        return this.defaultOnFail;
    }
}
