public class flashingOrbAbility : abstractAbility
{
}
