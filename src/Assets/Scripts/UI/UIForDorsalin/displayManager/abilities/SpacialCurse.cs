public class SpacialCurse : abstractAbility
{
}
