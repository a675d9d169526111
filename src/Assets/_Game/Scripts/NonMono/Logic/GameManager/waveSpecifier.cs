// a wave laid out by hand (the tutorial): per enemy its type, spawn time and row
public class waveSpecifier
{
    public float pace;
    public float strength;
    public int[] enemyTypes;
    public int[] spawnTimes;
    public int[] rows;

    public waveSpecifier(float pace, float strength, int[] enemyTypes, int[] spawnTimes, int[] rows)
    {
        this.pace = pace;
        this.strength = strength;
        this.enemyTypes = enemyTypes;
        this.spawnTimes = spawnTimes;
        this.rows = rows;
    }
}
