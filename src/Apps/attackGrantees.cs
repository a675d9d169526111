// indices into attackmodifier.specialAttackGrantee; slot 0 is the critical factor, 4 the explosion radius, 5 the knock-back
public enum attackGrantees
{
    homing = 1,
    chain = 2,
    piercing = 3,
    supportive = 6,
    chronos = 7
}
