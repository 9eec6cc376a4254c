/// <summary>
/// The chosen hero; Male is 0, the default that Common.Sex reads when nothing is saved.
/// </summary>
public enum SEX
{
    Male,
    Female
}
