public class StorageLevelRewardActionData {}
