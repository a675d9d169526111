public class tidalCall : abstractAbility
{
}
