public class CurrencyMgr {}
