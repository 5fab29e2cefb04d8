/// <summary>
/// Loads binary configuration at launch. Initialize and UnInitialize bracket its lifetime.
/// </summary>
public class ResBinData
{
    public ResBinData() { }

    public void Initialize()
    {
        LoadBinConfig();
    }

    public void UnInitialize()
    {
    }

    void LoadBinConfig()
    {
    }
}
