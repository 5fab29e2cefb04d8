using SimpleSQL;
using UnityEngine;
using Xunit;

public class ConfigTests
{
    /// <summary>
    /// Restarts the run and binds a new SimpleSQL manager, so each test reads the shipped config
    /// into a fresh DataCenter. The manager is handed back so a test can change rows underneath it.
    /// </summary>
    static DataCenter OpenShippedConfig(out SimpleSQLManager sqlite)
    {
        GameRun.Restart();
        sqlite = new GameObject("Config").AddComponent<SimpleSQLManager>();
        new SqliteMgr(sqlite);
        var data = new DataCenter();
        data.Initialize();
        return data;
    }

    [Fact]
    public void DataCenterReadsTheStartingAccountAndAWeapon()
    {
        DataCenter data = OpenShippedConfig(out _);

        AccountInfo account = data.AccountInfoDB[1];
        Assert.Equal(1000, account.diamond);
        Assert.Equal(20000, account.gold);
        // Integer division drops the last three digits of weapon1 to get the WeaponConfigDB key.
        Assert.Equal("M4A1", data.WeaponConfigDB[account.weapon1 / 1000].weaponName);
    }

    [Fact]
    public void SqliteTableCachesAFoundRowAndQueriesAMissingIdAgain()
    {
        DataCenter data = OpenShippedConfig(out SimpleSQLManager sqlite);

        Assert.Equal("M4A1", data.WeaponConfigDB[1101].weaponName);
        sqlite.Query<WeaponConfig>("update WeaponConfig set weaponName = ? where id = ?", "changed", 1101);
        // The update is not seen, because a row that was read once is served from the table's
        // cache.
        Assert.Equal("M4A1", data.WeaponConfigDB[1101].weaponName);

        Assert.Null(data.WeaponConfigDB[9999]);
        sqlite.Query<WeaponConfig>("insert into WeaponConfig (id, weaponName) values (?, ?)", 9999, "late");
        // A missing id is not cached, so the next read queries again and finds the row added
        // afterwards.
        Assert.Equal("late", data.WeaponConfigDB[9999].weaponName);
    }
}
