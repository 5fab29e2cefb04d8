/// <summary>
/// Marks the count that goes with the [CacheArray] of the same id in the same object: DataEdit sets
/// it to that array's length when it loads the data.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = true)]
public class CacheSize : System.Attribute
{
    private int m_nID;

    public CacheSize(int nID)
    {
        m_nID = nID;
    }

    public int Value
    {
        get { return m_nID; }
        set { m_nID = value; }
    }
}
