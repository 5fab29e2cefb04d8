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
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "save-" + Guid.NewGuid().ToString("N"));
        var model = new StorageTalentModel();
        model.Load("talent");
        model.AddLocalData(2, 5, 11);
        model.AddLocalData(3, 1, 12);
        model.ChangeTalentModelData(2, 6, 11);

        PlayerPrefs.Reload();
        var back = new StorageTalentModel();
        back.Load("talent");

        Assert.Equal(2, back.Datas.Count);
        Assert.Equal(6, (int)back.GetLocalData(2, 11).level);
        Assert.Equal(1, (int)back.GetLocalData(3, 12).level);
        Assert.Null(back.GetLocalData(2, 12));
    }
}
