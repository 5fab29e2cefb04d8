using System;


/// <summary>
/// used internally to check objects are to be displayed in the inspector
/// must also inherit from DemoBehaviour
/// <see cref="Demo"/>
/// <see cref="DemoBehaviour"/>
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Enum, AllowMultiple = true)]
public class Omit : System.Attribute
{
}

/// <summary>
/// used to provide a different name for database field
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Class, AllowMultiple = true)]
public class StaticCaption : System.Attribute
{
    private string m_strCaption;

    /// <summary>
    /// Value has a setter, so the caption can be changed after construction.
    /// </summary>
    public StaticCaption(string strCaption)
    {
        m_strCaption = strCaption;
    }

    public string Value
    {
        get { return m_strCaption; }
        set { m_strCaption = value; }
    }
}

/// <summary>
/// used to identify a form of file selection method - currently support audio / model / texture
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class SelectFile : System.Attribute
{
    private FileType m_Type;

    public SelectFile(FileType type)
    {
        this.Value = type;
    }

    public FileType Value
    {
        get { return m_Type; }
        set { m_Type = value; }
    }
}

/// <summary>
/// Marker with no data. Like every attribute in this file, it may be applied more than once to the
/// same target.
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class TextArea : System.Attribute
{

}

/// <summary>
/// can be placed in a DemoObject (or derived) - the custom editor then supports edit of Arrays in the database
/// to add - delete - reorder array elements
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class FixedArray : System.Attribute
{

}

/// <summary>
/// Used internally to pad out data edits to new database fields 
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class NewField : System.Attribute
{

}

/// <summary>
/// Min and max for a field's slider. The constructor does not check that fMin is at most fMax.
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class Slider : System.Attribute
{
    private float m_fMin;
    private float m_fMax;

    public Slider(float fMin, float fMax)
    {
        this.Max = fMax;
        this.Min = fMin;
    }

    public float Min { get { return m_fMin; } set { m_fMin = value; } }

    public float Max { get { return m_fMax; } set { m_fMax = value; } }
}

/// <summary>
/// Used internally to attach editors to attributes - handles data validation and recording changes - also implements undo history
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Struct | AttributeTargets.Class, AllowMultiple = true)]
public class EditDetail : System.Attribute
{
    private DataEdit m_ed;

    public EditDetail()
    {
    }

    /// <summary>
    /// Until this is called, GetEditor returns null.
    /// </summary>
    public void SetEditor(DataEdit ed)
    {
        this.m_ed = ed;
    }

    public DataEdit GetEditor()
    {
        return this.m_ed;
    }
}

/// <summary>
/// Used internally to control display of empty arrays in SimpleSQL's editor - must be applied in derived ScriptableObject before Generator.OnGUI is called.
/// i.e. -
/// [ShowEmptyArray]
/// int m_MyArray[];
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Struct | AttributeTargets.Class, AllowMultiple = true)]
public class ShowEmptyArray : System.Attribute
{

}
