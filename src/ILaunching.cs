/// <summary>
/// A component that flies its object along a path (CurvePath, the LaunchingStation flights); a
/// projectile lets it move the object while IsLaunching is true.
/// </summary>
public interface ILaunching
{
    bool IsLaunching();
    void Stop();
}
