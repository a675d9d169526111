/// <summary>
/// An ability's cast type: active (0) or passive (1).
/// </summary>
public enum abilityCastType
{
    active,
    passive
}
