public class GunData {}
