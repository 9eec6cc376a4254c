/// <summary>
/// Something that takes damage: a Hitbox finds it on its owner and passes each hit on.
/// </summary>
public interface IHarmable
{
    void Damage(float damage);
}
