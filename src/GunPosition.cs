/// <summary>
/// Indexes into the hero's muzzle-point arrays.
/// </summary>
public enum GunPosition
{
    UP,
    LEVEL,
    UP_ALONE
}
