/// <summary>
/// A gun as the modes see it (WeaponBase): they may set the damage of its shots.
/// </summary>
public interface IGun
{
    void SetDamage(int damage);
}
