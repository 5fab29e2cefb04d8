using System;
using SimpleSQL;

/// <summary>
/// 商品表：unit 即支付货币的 GoodsFactory.Types 值（1 钻石，2 金币，8 人民币），rewardId 为购得的 Reward 行。
/// </summary>
public class Goods : ICloneable,ITable
{
	public static string tableName="Goods";

	[PrimaryKey]
	public int id { get; set; }

	public string describe { get; set; }

	public int unit { get; set; }

	public int price { get; set; }

	public int rewardId { get; set; }

	public int buyLimit { get; set; }

	public string SdkBuy { get; set; }


	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
