using System;
using System.Collections.Generic;

/// <summary>
/// 按类型保存服务。AllServices 按绑定顺序返回，同一类型再次绑定时替换原服务但保留其位置。
/// </summary>
public class ServiceContainer : IServiceLocator
{
    private Dictionary<Type, object> _services = new Dictionary<Type, object>();
    private List<Type> _bindOrder = new List<Type>();

    public void BindService<T>(T service) where T : class
    {
        // Services are keyed by the static type argument, so BindService<IFoo>(impl) is found only
        // under IFoo, not under impl's class.
        Type type = typeof(T);
        if (!_services.ContainsKey(type))
        {
            _bindOrder.Add(type);
        }
        _services[type] = service;
    }

    public object GetService(Type type)
    {
        object service;
        // An unbound type returns null instead of throwing.
        _services.TryGetValue(type, out service);
        return service;
    }

    public IEnumerable<object> AllServices
    {
        get
        {
            for (int i = 0; i < _bindOrder.Count; i++)
            {
                yield return _services[_bindOrder[i]];
            }
        }
    }
}
