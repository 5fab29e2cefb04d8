/*
 * Holds one item's ID, count and config row; Init looks up the row but leaves Number unchanged.
 */
using UnityEngine;
using rallario;
public class ItemData : ActorDataComp
{
    public int ID;
    public int Number;
    public Items DataConfig;
    public ItemsUse UseConfig;
    public ItemData()
    {

    }

    public void Init(int id)
    {
        ID = id;
        DataConfig = DataCenter.Instance.ItemsDB[id];
    }
}
