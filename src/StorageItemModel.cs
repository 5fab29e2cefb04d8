public class StorageItemModel : StorageModel {}
