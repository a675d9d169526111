/// <summary>
/// Three stacking modes as plain enum values: stackable, limited and unique.
/// </summary>
public enum StackType
{
    stackable,
    limited,
    unique
}
