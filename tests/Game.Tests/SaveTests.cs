using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests
{
    [Fact]
    public void TalentRecordsReadBackAfterPrefsReloadFromTheirFile()
    {
        // A fresh folder per test keeps the saves apart. The assembly runs tests one at a time
        // because this path is shared by all of them.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "save-" + Guid.NewGuid().ToString("N"));
        var model = new StorageTalentModel();
        model.Load("talent");
        model.AddLocalData(2, 5, 11);
        model.AddLocalData(3, 1, 12);
        // Changes the level of the (2, 11) record in place, so the count stays 2.
        model.ChangeTalentModelData(2, 6, 11);

        // Reloading prefs from their file proves the records were written, not only held in
        // memory.
        PlayerPrefs.Reload();
        var back = new StorageTalentModel();
        back.Load("talent");

        Assert.Equal(2, back.Datas.Count);
        Assert.Equal(6, (int)back.GetLocalData(2, 11).level);
        Assert.Equal(1, (int)back.GetLocalData(3, 12).level);
        // A record is found by both values, and (2, 12) was never added.
        Assert.Null(back.GetLocalData(2, 12));
    }

    [Fact]
    public void GoodsRecordsReadBackAfterOneIsCleared()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "save-" + Guid.NewGuid().ToString("N"));
        var model = new GoodStandardModel();
        model.Load("goods");
        model.AddGoodData(1001, 1, 5, 6, 0);
        model.AddGoodData(1002, 1, 6, 3, 0);
        // Clearing the first record leaves 1002. 1003 is added afterwards, so two remain.
        model.ClearOne(model.Datas[0]);
        model.AddGoodData(1003, 1, 7, 3, 0);

        PlayerPrefs.Reload();
        var back = new GoodStandardModel();
        back.Load("goods");

        Assert.Equal(2, back.Datas.Count);
        Assert.Equal(6, (int)back.GetGoodStandardData(1002, 3).Number);
        Assert.Equal(7, (int)back.GetGoodStandardData(1003, 3).Number);
    }
}
