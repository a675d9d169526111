/*
 * A debuff that gives a chance, on its owner's death, to raise a puppet copying that enemy's
 * attack, health, sprite and scale for the power's source.
 */
using UnityEngine;

public class enslave : power
{
    /// <summary>
    /// Holds the loaded prefab, not the spawned object.
    /// </summary>
    public GameObject puppet;
    void Awake()
    {
        this.id = "Enslave";
        base.Awake();
        isDebuff = true;
        this.stacktype = StackType.stackable;
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    //upon death will spawn a puppet creature
    public override void triggerOnDeath()
    {
        float roll = Random.Range(0, 100f);
        gameManager.authorizePrint(roll.ToString()+"   "+this.stacks.ToString());
        // stacks act as a percent chance: the default 10 succeeds when the roll in [0, 100) falls
        // below 10, and 100 or more stacks always succeed.
        if(roll >= this.stacks) { return; }

        puppet = Resources.Load("otherPrefabs/Puppet") as GameObject;
        // The owner must be an Enemy, or this cast throws.
        Enemy e = (Enemy)this.owner;
        puppet p = puppet.GetComponent<puppet>();
        // These values are written to the loaded prefab before Instantiate, so the spawned copy
        // starts with them.
        p.attack = e.attack;
        p.health = e.health;
        p.Owner = this.source;
        if(p.puppetSprite != null)
        {
            p.puppetSprite.sprite = e.enemyImage.sprite;
        }
         GameObject summoned = Instantiate(puppet, e.gameObject.transform.position, Quaternion.identity);
        if(e.enemydata.scaleMult != 1)
        {
            // Every axis is multiplied by the same factor: scaleMult 2 doubles the puppet's size.
            summoned.transform.localScale = new Vector3(summoned.transform.localScale.x * e.enemydata.scaleMult, summoned.transform.localScale.y * e.enemydata.scaleMult, summoned.transform.localScale.z * e.enemydata.scaleMult);
        }
    }

    public override int defaultStacks(float applierAttack)
    {
        return 10;
    }
}
