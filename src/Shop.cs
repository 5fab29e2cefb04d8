using System;
using SimpleSQL;

/// <summary>
/// 商城表：每行一件在售商品，type 为商城页签，shopType 为页签下的子类。
/// </summary>
public class Shop : ICloneable,ITable
{
	public static string tableName="Shop";

	[PrimaryKey]
	public int id { get; set; }

	/// <summary>
	/// type is the shop tab, and shopType is a sub-category within that tab, not a global category.
	/// </summary>
	public int type { get; set; }

	public int shopType { get; set; }

	public string name { get; set; }

	public string describe { get; set; }

	public string pic { get; set; }

	public string objectFrame { get; set; }

	public int type_fav { get; set; }

	public int fav_num { get; set; }

	public int maxFighting { get; set; }

	public int dataId { get; set; }

	public int notsale { get; set; }

	public int notsaleIcon { get; set; }

	public string notsaleText { get; set; }

	public int goodsId { get; set; }

	public int price { get; set; }

	public int pushGift { get; set; }


	/// <summary>
	/// A shallow copy is enough here because the fields are ints and immutable strings.
	/// </summary>
	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
