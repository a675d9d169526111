// what an enemy type is made of
[System.Serializable]
public class enemyData
{
    public float scaleMult = 1;
}
