public class goldenFinger : abstractAbility
{
}
