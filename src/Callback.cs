/// <summary>
/// Messenger 的回调类型，参数逆变，所以 Callback&lt;Agent&gt; 也能收到以子类广播的消息。
/// </summary>
public delegate void Callback();
public delegate void Callback<in T>(T arg1);
public delegate void Callback<in T, in U>(T arg1, U arg2);
public delegate void Callback<in T, in U, in V>(T arg1, U arg2, V arg3);
