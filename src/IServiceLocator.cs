using System;
using System.Collections.Generic;

/// <summary>
/// 服务绑定与查找
/// </summary>
public interface IServiceLocator
{
    void BindService<T>(T service) where T : class;
    /// <summary>
    /// Lookup is by runtime Type, so callers cast the returned object themselves.
    /// </summary>
    object GetService(Type type);
    IEnumerable<object> AllServices { get; }
}
