public class StorageInvestRecordModel : StorageModel {}
