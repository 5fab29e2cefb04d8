public class StorageItemData {}
