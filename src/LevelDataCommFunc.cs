/// <summary>
/// Array helpers for the level data: an array and its count, where only the first count entries are
/// in use and the array may hold spare slots.
/// </summary>
public static class LevelDataCommFunc
{
    /// <summary>
    /// Puts item in the first unused slot, growing the array when it is full. A null item is
    /// replaced by a new one, which the caller gets back through item.
    /// </summary>
    public static void Add<T>(ref T item, ref T[] array, ref int count) where T : new()
    {
        if (item == null)
        {
            item = new T();
        }
        if (array == null)
        {
            array = new T[1];
        }
        if (count >= array.Length)
        {
            System.Array.Resize(ref array, count + 1);
        }
        array[count] = item;
        count++;
    }

    /// <summary>
    /// Removes the entry at index and moves the later ones down; an index out of use is ignored.
    /// </summary>
    public static void Remove<T>(int index, ref T[] array, ref int count)
    {
        if (array == null || index < 0 || index >= count)
        {
            return;
        }
        for (int i = index; i < count - 1; i++)
        {
            array[i] = array[i + 1];
        }
        count--;
        array[count] = default(T);
    }
}
