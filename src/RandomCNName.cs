/// <summary>
/// 随机中文昵称：姓加一到两个字的名。
/// </summary>
public class RandomCNName
{
    static readonly string[] surnames = { "赵", "钱", "孙", "李", "周", "吴", "郑", "王", "冯", "陈", "林", "张", "刘", "杨", "黄", "徐" };
    static readonly string[] words = { "伟", "强", "磊", "军", "勇", "杰", "涛", "斌", "超", "明", "刚", "平", "辉", "鹏", "华", "飞", "龙", "峰", "浩", "宇" };

    public static string GetRandomName()
    {
        // Repeats are possible: only 320 two-character and 6,400 three-character names exist.
        string name = surnames[UnityEngine.Random.Range(0, surnames.Length)] + words[UnityEngine.Random.Range(0, words.Length)];
        // Range(0, 2) yields 0 or 1, so half the names get a two-character given name.
        if (UnityEngine.Random.Range(0, 2) == 1)
        {
            name += words[UnityEngine.Random.Range(0, words.Length)];
        }
        return name;
    }
}
