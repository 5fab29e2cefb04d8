/*
 * Base for reusable list items: it carries an item index and gives subclasses hooks for setup at
 * awake time and for receiving new data.
 */
using UnityEngine;

/// <summary>
/// 1.OnAwake不会每次gameObject创建时，都会调用
///   只会在第一次调gameObject时调用
///   
/// 2.用gameObject自带的SetActive方法，会阻止OnEnable/OnDisable/OnAwake等方法
/// 
/// ////////////////////////////////////////////////////////////////////////////////
///                    (WARNning)
/// //////////////////////////////////////////////////////////////////////////////
/// 1.如果需要实现左，右的复用计数器只需要创建左右两个card，然后继承此类
///   每次调组件GameObject.SetActive(true),就相当于复用计数了
/// </summary>
public class LoopBaseItem : MonoBehaviour
{
    //为了弄一下配置类型
    int curItemIndex;
    public int CurItemIndex
    {
        get {
            return curItemIndex;
        }

        set
        {
            curItemIndex = value;
        }
    }
    /// <summary>
    /// Awake is private, so subclasses put their setup in OnAwake, which this calls.
    /// </summary>
    private void Awake()
    {
        OnAwake();
    }


    /// <summary>
    /// Does nothing here; subclasses override it to show the data handed to them.
    /// </summary>
    virtual public void UpdateData(object updateData)
    {

    }

    protected virtual void OnAwake()
    {

    }
}
