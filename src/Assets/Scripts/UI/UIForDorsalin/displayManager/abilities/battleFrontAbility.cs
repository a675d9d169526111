public class battleFrontAbility : abstractAbility
{
}
