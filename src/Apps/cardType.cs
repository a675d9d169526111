/// <summary>
/// Card kinds; runicCard, the only one, has value 0.
/// </summary>
public enum cardType
{
    runicCard
}
