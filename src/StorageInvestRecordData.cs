public class StorageInvestRecordData {}
