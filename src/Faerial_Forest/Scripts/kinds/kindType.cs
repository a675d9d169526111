/// <summary>
/// Two values only: a class kind or a race kind.
/// </summary>
public enum kindType
{
    classKind,
    raceKind
}
