/// <summary>
/// Rune kinds; Creativity and Offensive share 0, so they compare equal.
/// </summary>
public enum runeKind
{
    Creativity = 0,
    Offensive = 0,
    Resolution = 1,
    Wisdom = 2
}
