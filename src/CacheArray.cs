/// <summary>
/// Marks an array whose used length is kept in the [CacheSize] field of the same id.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = true)]
public class CacheArray : System.Attribute
{
    private int m_nID;

    public CacheArray(int nID)
    {
        m_nID = nID;
    }

    public int Value
    {
        get { return m_nID; }
        set { m_nID = value; }
    }
}
