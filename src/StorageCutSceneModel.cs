/// <summary>
/// Cut scene records: one (level id, CutSceneState) pair per level, kept like the guide records.
/// </summary>
public class StorageCutSceneModel : StorageGuideDataModel
{
}
