public class RandomCNName {}
