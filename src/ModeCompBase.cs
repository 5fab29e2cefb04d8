using UnityEngine;

public class ModeCompBase
{
    /// <summary>
    /// Stays at the enum default until a subclass's Initialize assigns it. GetComponentType returns
    /// this value.
    /// </summary>
    protected ModeComponentType m_type;

    public ModeCompBase()
    {

    }

    /// <summary>
    /// 初始化
    /// </summary>
    public virtual void Initialize()
    {
    }

    /// <summary>
    /// 每帧更新
    /// </summary>
    public virtual void Update()
    {
    }

    /// <summary>
    /// 反初始化
    /// </summary>
    public virtual void Uninitialize()
    {
    }

    /// <summary>
    /// 获取组件类型
    /// </summary>
    public ModeComponentType GetComponentType()
    {
        return m_type;
    }
}
