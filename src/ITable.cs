public interface ITable
{
	/// <summary>
	/// The table classes here satisfy this with their [PrimaryKey] id property.
	/// </summary>
	int id { get; }
}
