/// <summary>
/// Enemy close-up records: one (enemy id, state) pair per enemy kind, 1 once its close-up has been
/// shown; kept like the guide records.
/// </summary>
public class StorageAppearLensModel : StorageGuideDataModel
{
}
