public class StorageGunModel : StorageModel { public System.Collections.Generic.List<StorageGunData> Datas; }
