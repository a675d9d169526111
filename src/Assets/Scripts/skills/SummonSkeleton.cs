/*
 * Activation sets the puppet object's stats from the owner and spawns 1 to 4 skeletons at random
 * points; above half health, the owner pays 10% of max health for one more.
 */
using UnityEngine;

public class SummonSkeleton : skill
{
    public GameObject puppet;
    private void Start()
    {
        damageBonus = new float[] { 1f, 1.2f, 1.4f, 1.6f };
        healBonus = new float[] { 1f, 2f, 3f, 4f };
        xAmount = new float[] { 1f, 2f, 3f, 4f };
        base.Start();
    }

    // Update is called once per frame
    private void Update()
    {
        
    }

    public override void activate()
    {
        // Stats go onto the referenced object before instantiating, so the copies made below carry
        // these values.
        puppet p = this.puppet.GetComponent<puppet>();
        p.attack = this.Owner.attack * damageBonus[level - 1];
        p.health = this.Owner.health * healBonus[level-1];
        p.Owner = this.Owner;
        if (p.puppetSprite != null)
        {
            p.puppetSprite.sprite =Resources.Load("otherImages/Skeleton", typeof(Sprite)) as Sprite;
        }
        for (int i = 0; i < xAmount[level - 1]; i++) {
            // Spawn positions are random, with x from 1 to 17.4, y from -8.65 to 8.65, and z fixed
            // at -0.3.
            Instantiate(this.puppet, new Vector3(Random.Range(1f, 17.4f), Random.Range(-8.65f, 8.65f), -0.3f), Quaternion.identity);
        }
        if (this.Owner.currentHealth > this.Owner.health * 0.5f)
        {
            this.Owner.loseHealth(this.Owner.health * 0.1f,null);
            Instantiate(this.puppet, new Vector3(Random.Range(1f, 17.4f), Random.Range(-8.65f, 8.65f), -0.3f), Quaternion.identity);
        }
    }
}
