using UnityEngine;

public class goldenBoard : abstractAbility
{
    public bool activated;
    public GameObject backGround;
    public float[] yAmount;
}
