// what an enemy type is made of; the waves name a type by its index in types, the last one is the boss
// (its name and description: enemy_descriptions in textCNS.json, keyed by the index)
public class enemyData
{
    public float health;
    public float attack;
    public float speed;       // grid cells walked per second at a wave's pace of 10
    public float reward;      // cash for the take-down (a boss also gives as many souls)
    public string sprite;     // Resources "enemies/" + sprite
    public float scaleMult = 1;
    public bool isBoss;

    public static enemyData[] types = new enemyData[]
    {
        new enemyData(100, 10, 1f, 1, "Goblin", 1f, false),
        new enemyData(300, 25, 0.8f, 3, "Orc", 1.2f, false),
        new enemyData(60, 8, 1.5f, 1, "Wolf", 0.8f, false),
        new enemyData(40, 6, 2f, 1, "Bat", 0.7f, false),
        new enemyData(600, 40, 0.6f, 5, "Troll", 1.5f, false),
        new enemyData(3000, 100, 0.5f, 30, "Dragon", 2f, true)
    };

    public enemyData(float health, float attack, float speed, float reward, string sprite, float scaleMult, bool isBoss)
    {
        this.health = health;
        this.attack = attack;
        this.speed = speed;
        this.reward = reward;
        this.sprite = sprite;
        this.scaleMult = scaleMult;
        this.isBoss = isBoss;
    }
}
