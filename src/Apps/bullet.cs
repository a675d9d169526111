/*
 * Projectiles fired during battle. A shared base sets speed, colour and a ten-second lifetime,
 * records what each bullet touches, and applies critical hits, knockback and powers from an
 * attackmodifier. Each frame Update calls the subclass's move, then destroys the bullet once
 * gameManager.inBattle is false. bullet homes on or bounces between enemies and can spawn a
 * damageHitBox that hits enemies around the one struck; healBullet and healingHitBox do the same
 * for friendly creatures with healing; targetlessBullet flies in a straight line and hits the
 * enemies it meets. bulleteffect must be set before Start for its speed and colour to apply.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Security.AccessControl;
using UnityEngine;
using System;

public class abstractBullet: MonoBehaviour
{
    public float speed;
    protected GameObject gm;
    protected gameManager gamemanager;
    public float damage = 1f;
    public float defaultSpeed = 15f;
    [SerializeField] public attackmodifier modifier;
    /// <summary>
    /// Colliders this bullet has already entered, filled in by OnTriggerEnter.
    /// </summary>
    [SerializeField] public HashSet<GameObject> pierced = new HashSet<GameObject>();
    public bulletEffect bulleteffect;
    public bool canPierce; 
    /// <summary>
    /// Set once a critical multiplier has been applied; applyNonPowerModifier checks it, so damage
    /// is multiplied at most once per bullet object, including across bounces and hitbox contacts.
    /// </summary>
    public bool isCritical;
    
    // Start is called before the first frame update
    protected void Start()
    {
        // Finds the manager by object name, so a scene object called gameManager with that
        // component must exist before any bullet starts.
        gm = GameObject.Find("gameManager");
        gamemanager = gm.GetComponent<gameManager>();
        if (bulleteffect != null)
        {
            speed = bulleteffect.bulletSpeed;
            this.GetComponent<MeshRenderer>().material.SetColor("_Color", bulleteffect.trailColor);
        }
        else
        {
            speed = defaultSpeed;
        }
        // Lifetime cap: the bullet is removed ten seconds after Start even if it never hits.
        Destroy(this.gameObject, 10);
    }

    // Update is called once per frame
    protected void Update()
    {
        // move runs before the battle check, so a bullet can still move and hit in the frame the
        // battle ends.
        move();
        if (!gameManager.inBattle)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Empty here; subclasses supply the per-frame motion and, for homing bullets, the hit on
    /// arrival.
    /// </summary>
    public virtual void move()
    {
        
    }

    protected virtual void OnTriggerEnter(Collider other)
    {
        if (pierced.Contains(other.gameObject))
            return;
        pierced.Add(other.gameObject);
    }

    /// <summary>
    /// Knockback strength is read from grantee slot 5, and the flag passed becomes true once it
    /// reaches 10, e.g. 12 gives a 12-point knockback with the flag set. Each power in the modifier
    /// is then applied through its makecopy result.
    /// </summary>
    protected virtual void applyModifier(creature e)
    {
        float knockbackAmount = modifier.specialAttackGrantee[5];
        // special attakc 5 is knockback
        if (e is Enemy && knockbackAmount > 0)
        {
            ((Enemy)e).applyKnockBack(knockbackAmount, knockbackAmount >= 10);
        }

        if (modifier != null)
        {
            foreach (power p in modifier.powerApplied)
            {
                e.applyPower(p.makecopy());
            }
        }
    }

    /// <summary>
    /// Critical roll: when chance slot 0 is above zero, a roll below it multiplies damage by the
    /// larger of factor and grantee slot 0 divided by 100, e.g. chance 25 and factor 150 give a
    /// one-in-four chance of 1.5× damage. Only when the chance is zero does a grantee above 100
    /// apply as a guaranteed multiplier, e.g. 200 doubles damage; a failed roll leaves damage
    /// unchanged even if the grantee is above 100.
    /// </summary>
    protected virtual void applyNonPowerModifier()
    {
        if (modifier.specialAttackChance[0] > 0 && !isCritical)
        {
            if (UnityEngine.Random.Range(0f, 100f) < modifier.specialAttackChance[0])
            {
                damage *= Mathf.Max((modifier.specialAttackFactor[0]), modifier.specialAttackGrantee[0]) / 100;
                isCritical = true;
            }
        }
        else if (modifier.specialAttackGrantee[0] > 100 && !isCritical)
        {
            damage *= (modifier.specialAttackGrantee[0] / 100);
            isCritical = true;
        }
    }
    
    public void setAttackModifier(attackmodifier modifier)
    {
        this.modifier = modifier;
    }

    public void setBulletEffect(bulletEffect bulleteffect)
    {
        this.bulleteffect = bulleteffect;
    }
    

}

/// <summary>
/// Visual and motion settings for a bullet: trail colour, speed, how it moves and an optional
/// sprite shown on hit. The constructors chain, so speed is 10 when not given and movetype keeps
/// its default enum value unless the four-argument form is used.
/// </summary>
[Serializable]
public class bulletEffect
{
    public Color trailColor;
    public float bulletSpeed;
    public bulletMoveType movetype;
    public Sprite effectImage;

    public bulletEffect(Color trailColor)
    {
        this.trailColor = trailColor;
        this.bulletSpeed = 10f;
    } 
    
    public bulletEffect(Color trailColor, float bulletSpeed): this(trailColor)
    {
        this.bulletSpeed = bulletSpeed;
    }

    public bulletEffect(Color trailColor, float bulletSpeed, Sprite effectSprite, bulletMoveType movetype)
        :this(trailColor,bulletSpeed)
    {
        effectImage = effectSprite;
        this.movetype = movetype;
    }
}

/// <summary>
/// Homing enemy bullet. It follows target and keeps the target's last position in
/// backupDestination, so when the target disappears it flies on toward that point; it is destroyed
/// when its position matches that point or when x or y passes 100. With no target from the start it
/// heads for (0, 101, 0) and is destroyed once y passes 100.
/// </summary>
public class bullet: abstractBullet
{
    public runic source;
    public GameObject target;
    public Vector3 dir;
    public Vector3 backupDestination;
    public GameObject bounceRange;
    public TrailRenderer trail;
    /// <summary>
    /// Last enemy hit; selectTarget skips it when choosing a bounce target.
    /// </summary>
    private Enemy onHit;
    public bool targetVaried;
    [SerializeField] public GameObject explodeHitbox;
    /// <summary>
    /// When true, trigger contact with any enemy other than target is ignored; projectile movement
    /// turns it on.
    /// </summary>
    public bool ignoreOthers;
    public bool isHealingBullet;
    public GameObject bulletEffectImage;

    /// <summary>
    /// Hides the base Start but calls it first, so speed and colour are set before the trail is
    /// shown or hidden here.
    /// </summary>
    void Start()
    {
        base.Start();
        backupDestination = new Vector3(0, 101, 0);
        if (bulleteffect != null)
        {
            trail.gameObject.SetActive(true);
            trail.startColor = bulleteffect.trailColor;
        }
        else
        {
            trail.gameObject.SetActive(false);
        }
        bounceRange.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // anything that require move frame by frame stays in this method
        base.Update();
    }

    /// <summary>
    /// Three movement modes keyed on bulleteffect.movetype, where no effect counts as moveTowards.
    /// Homing moves at most speed × deltaTime per frame, e.g. speed 15 at 60 fps gives 0.25 units,
    /// and forces z to -0.3.
    /// </summary>
    public override void move()
    {
        if (bulleteffect == null || bulleteffect.movetype == bulletMoveType.moveTowards)
        {
            // IMPORTANT: backup destination is used so players can enjoy the psychadelic stream of fireworks.
            if (target != null)
            {
                dir = Vector3.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);
                backupDestination = target.transform.position;
            }
            else
            {
                dir = Vector3.MoveTowards(transform.position, backupDestination, speed * Time.deltaTime);
            }
            dir.z = -0.3f;
            transform.position = dir;
        }

        // instantArrive snaps onto the target, so the arrival check below fires in the same frame.
        if (bulleteffect != null && bulleteffect.movetype == bulletMoveType.instantArrive && target != null)
        {
            transform.position = target.transform.position;
        }

        // firework first moves very high, then heads for its target only
        if (bulleteffect != null && bulleteffect.movetype == bulletMoveType.projectile)
        {
            // A projectile only jumps to height 17 in its first frame; the effect is then switched
            // to moveTowards so later frames home on the target from above, and ignoreOthers lets
            // it pass other enemies on the way.
            transform.position = new Vector3(transform.position.x, 17, transform.position.z);
            bulleteffect.movetype = bulletMoveType.moveTowards;
            ignoreOthers = true;
        }
        
        
        // && binds tighter than ||, so this reads: past 100 on x or y, or targetless and at the
        // backup point.
        if (transform.position.x > 100 || transform.position.y > 100 || 
            target == null && transform.position == backupDestination)
        {
            Destroy(gameObject);
        }

        // Reaching the target by movement counts as a hit even without a trigger contact.
        if (target != null && transform.position == target.transform.position)
        {
            onHit = target.GetComponent<Enemy>();
            hitEnemy(onHit);
        }
        
    }

    /// <summary>
    /// Only Enemy-tagged colliders can be hit here; with ignoreOthers set, an enemy that is not the
    /// target is stored in onHit but not hit.
    /// </summary>
    protected override void OnTriggerEnter(Collider other)
    {
        base.OnTriggerEnter(other);
        Enemy onHit = null;
        if (other.tag == "Enemy")
        {
            onHit = other.GetComponent<Enemy>();
            this.onHit = onHit;
            if (ignoreOthers && !other.gameObject.Equals(target))
            {
                return;
            }
        }

        if (onHit != null)
        {
            hitEnemy(onHit);


        }
    }
    
    /// <summary>
    /// Applies one hit in a fixed order: optional hit sprite, explosion, bounce decision, reward
    /// multiplier, critical roll, damage, knockback and powers, percentage damage, then destruction
    /// unless a bounce target was found.
    /// </summary>
    public void hitEnemy(Enemy e)
    {
        
        if (bulleteffect != null && bulleteffect.effectImage != null)
        {
            // The sprite object is spawned at the enemy, tinted with the trail colour and removed
            // after one second.
            GameObject effectObject = Instantiate(bulletEffectImage, e.gameObject.transform.position, Quaternion.identity);
            effectObject.GetComponentInChildren<SpriteRenderer>().sprite = bulleteffect.effectImage;
            effectObject.GetComponentInChildren<SpriteRenderer>().color = bulleteffect.trailColor;
            Destroy(effectObject, 1);
        }
        
        
        
        if ((modifier != null && modifier.specialAttackGrantee[4] > 0)
            || modifier.explodeOnBurntTarget > 0 && e.hasPower("Burn"))
        {
            // The explosion prefab's component is filled in before Instantiate, and the clone
            // takes those values. Its range is the larger of grantee slot 4 and
            // explodeOnBurntTarget, e.g. 0 and 2 give 2, and it skips this enemy, which takes the
            // bullet's own damage below.
            explodeHitbox.GetComponent<damageHitBox>().originalTarget = e.gameObject;
            explodeHitbox.GetComponent<damageHitBox>().damage = damage;
            explodeHitbox.GetComponent<damageHitBox>().range = Mathf.Max(modifier.specialAttackGrantee[4], modifier.explodeOnBurntTarget);
            explodeHitbox.GetComponent<damageHitBox>().source = source;
            explodeHitbox.GetComponent<damageHitBox>().modifier = modifier.makecopy();
            explodeHitbox.GetComponent<damageHitBox>().bulleteffect = bulleteffect;
            Instantiate(explodeHitbox, transform.position, Quaternion.identity);
        }
        
        // bounceback function
        bool haveBounceBack = false;
        // Burn bounces are tried before chain bounces, and each branch spends one count from the
        // modifier before searching, even if no new target is found. With chain 2 and targets
        // available, the bullet hits three enemies.
        if (modifier.bounceOnBurntTarget > 0 && e.hasPower("Burn"))
        {
            modifier.bounceOnBurntTarget--;
            haveBounceBack = findBounceTarget();
        } 
        else if (modifier != null && modifier.specialAttackGrantee[(int)attackGrantees.chain] > 0)
        {
            modifier.specialAttackGrantee[(int)attackGrantees.chain]--;
            haveBounceBack = findBounceTarget();
        }
        // applies a multiplier to monster gold drop
        if (modifier != null && modifier.rewardMult != 1)
        {
            // Multiplies onto the enemy's current value, so two hits with 1.5 leave it at 2.25.
            e.rewardMult *= modifier.rewardMult;
        }

        // The critical roll runs before takeDamage so the multiplied damage is dealt; since damage
        // stays multiplied and isCritical stays set, later bounces reuse it without rolling again.
        applyNonPowerModifier();
        
        e.takeDamage(damage, source, isCritical: isCritical);
        
        applyModifier(e);
        
        if (modifier != null && modifier.percentageDamage > 0)
        {
            // A second damage call with percentageDamage and true as its third argument, separate
            // from the main hit.
            e.takeDamage(modifier.percentageDamage, source, true);
        }
        
        
        // cleanup
        if (!haveBounceBack)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Retargets to the nearest valid enemy and returns true, which keeps hitEnemy from destroying
    /// the bullet; returns false and leaves target unchanged when none qualifies.
    /// </summary>
    public bool findBounceTarget()
    {
        Enemy target = selectTarget();
        if (target != null)
        {
            targetVaried = true;
            if (target.Equals(onHit))
            {
                Debug.Log("error: trying to bounce on original target.");
            }
            this.target = target.gameObject;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Hides the base method with the same effect of storing the modifier; a caller holding an
    /// abstractBullet reference runs the base one.
    /// </summary>
    public new void setAttackModifier(attackmodifier modifier)
    {
        this.modifier = modifier;
    }

    /// <summary>
    /// Picks the nearest enemy in gamemanager.enemiesList that is not onHit, at least 1 unit away
    /// and under 100 units; e.g. enemies at 0.5, 4 and 7 units give the one at 4. Returns null when
    /// none qualify, including for an empty list.
    /// </summary>
    public Enemy selectTarget()
    {
        // function for seeking another target
        ArrayList enemies = gamemanager.enemiesList;
        float lowestDistance = 100f; // default number larger than anything possible
        Enemy selectedTarget = null;
        Vector3 compareTo = this.transform.position;

        
        // for now, it's just selecting the closest target for simplicity.
        for (int i = 0; i < enemies.Count; i++)
        {
            float distance = utils.distanceFrom(compareTo, ((Enemy)enemies[i]).transform.position);
            if (distance < lowestDistance && !((Enemy)enemies[i]).Equals(onHit) && distance >= 1)
            {
                lowestDistance = distance;
                selectedTarget = ((Enemy)enemies[i]);
            }
        }
        
        if (selectedTarget != null)
        {
            return selectedTarget;
        }

        return null;
    }
    
    /// <summary>
    /// Enemy version of the power rule: debuffs are copied onto the enemy, while any other power is
    /// applied only through its mirror and skipped when mirror returns null. Knockback works as in
    /// the base.
    /// </summary>
    protected override void applyModifier(creature r)
    {
        float knockbackAmount = modifier.specialAttackGrantee[5];
        // special attakc 5 is knockback
        if (r is Enemy && knockbackAmount > 0)
        {
            ((Enemy)r).applyKnockBack(knockbackAmount, knockbackAmount >= 10);
        }

        if (modifier != null)
        {
            foreach (power p in modifier.powerApplied)
            {
                if (!p.isDebuff)
                {
                    power mirroredPower = p.mirror();
                    if (mirroredPower != null)
                    {
                        r.applyPower(mirroredPower);
                    }
                }
                else
                {
                    r.applyPower(p.makecopy());
                }
            }
        }
    }
    

    
}

// for ones with radius value, placed on a wider explode effect
public class damageHitBox : bullet
{
    /// <summary>
    /// Enemy already hit by the spawning bullet; the explosion never damages it.
    /// </summary>
    public GameObject originalTarget;
    public float range;

    /// <summary>
    /// Hides bullet's Start without calling it, so no manager lookup, trail setup or ten-second
    /// timer runs, and the coroutine removes the hitbox after half a second. Scale grows with
    /// range, e.g. range 2 gives 2 × 2 × 3.3 = 13.2 on x and y, and the fill takes the trail colour
    /// at alpha 45/255.
    /// </summary>
    private void Start()
    {
        StartCoroutine(destruct());
        gameObject.transform.localScale = new Vector3(range * 2 * 3.3f, range * 2 * 3.3f, 1);
        if (bulleteffect != null)
        {
            Color newC = bulleteffect.trailColor;
            newC.a = 45f / 255f;
            GetComponentInChildren<SpriteRenderer>().color = newC;

        }
    }

    // Update is called once per frame
    void Update()
    {
        // do nothing
    }

    /// <summary>
    /// Every Enemy-tagged collider entering the hitbox except originalTarget is damaged on each
    /// entry, without the base handling or the pierced set. The critical roll can multiply this
    /// hitbox's damage once, and every later enemy then takes that same value.
    /// </summary>
    protected override void OnTriggerEnter(Collider other)
    {
        Enemy onHit = null;
        if (other.tag == "Enemy")
        {
            onHit = other.GetComponent<Enemy>();
        }

        if (onHit != null && !onHit.gameObject.Equals(originalTarget))
        {
            applyNonPowerModifier();
            applyModifier(onHit);
            onHit.takeDamage(damage, source, false, false);
        }
    }

    IEnumerator destruct()
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(this.gameObject);
    }
}

/// <summary>
/// Friendly counterpart of bullet: homes on a creature tagged FriendlyCreature and heals it by
/// damage instead of hurting it.
/// </summary>
public class healBullet : abstractBullet
{
    public runic source;
    public GameObject target;
    public Vector3 dir;
    public Vector3 backupDestination;
    public TrailRenderer trail;
    public GameObject onHit;
    public bool targetVaried;
    [SerializeField] public GameObject healingHitBox;
    public bool ignoreOthers;

    void Start()
    {
        base.Start();
        // Forces single-target behaviour: contact with any friendly creature other than target is
        // ignored.
        ignoreOthers = true;
        backupDestination = new Vector3(0, 101, 0);
        if (bulleteffect != null)
        {
            speed = bulleteffect.bulletSpeed;
        }
        else
        {
            speed = defaultSpeed;
        }

        trail.startColor = Color.green;
    }

    // Update is called once per frame
    void Update()
    {
        // anything that require move frame by frame stays in this method
       base.Update();
    }

    /// <summary>
    /// Same homing, backup point and out-of-range rules as bullet, without the other movement
    /// modes.
    /// </summary>
    public override void move()
    {
        // IMPORTANT: backup destination is used so players can enjoy the psychadelic stream of fireworks.
        if (target != null)
        {
            dir = Vector3.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);
            backupDestination = target.transform.position;
        }
        else
        {
            dir = Vector3.MoveTowards(transform.position, backupDestination, speed * Time.deltaTime);
        }

        dir.z = -0.3f;
        transform.position = dir;
        
        if (transform.position.x > 100 || transform.position.y > 100 || 
            target == null && transform.position == backupDestination)
        {
            Destroy(gameObject);
        }

        if (target != null && transform.position == target.transform.position)
        {
            // onHit is set before hit so that a spawned healing hitbox skips this creature.
            onHit = target;
            hit(onHit.GetComponent<creature>());
        }
        
    }

    protected override void OnTriggerEnter(Collider other)
    {
        creature onHit = null;
        if (other.tag == "FriendlyCreature")
        {
            onHit = other.GetComponent<creature>();
            
            this.onHit = other.gameObject; // for Aoe attakc form application
            if (ignoreOthers && !other.gameObject.Equals(target))
            {
                return; // returns if ignore others in single target
            }
        }

        if (onHit != null)
        {
            hit(onHit);


        }
    }
    
    /// <summary>
    /// Spawns a healingHitBox under the same explosion conditions and range rule as bullet, then
    /// applies powers and heals the creature by damage before the bullet is destroyed; no critical
    /// roll, reward multiplier or bounce takes part.
    /// </summary>
    public void hit(creature c)
    {
        // do attakc with various AOE, but no bounceback and such
        
        if ((modifier != null && modifier.specialAttackGrantee[4] > 0)
            || (modifier.explodeOnBurntTarget > 0 && c.hasPower("Burn")))
        {
            healingHitBox.GetComponent<healingHitBox>().originalTarget = onHit;
            healingHitBox.GetComponent<healingHitBox>().damage = damage;
            healingHitBox.GetComponent<healingHitBox>().range = Mathf.Max(modifier.specialAttackGrantee[4], modifier.explodeOnBurntTarget);
            healingHitBox.GetComponent<healingHitBox>().source = source;
            healingHitBox.GetComponent<healingHitBox>().setAttackModifier(modifier.makecopy());
            Instantiate(healingHitBox, transform.position, Quaternion.identity);
        }

        // cleanup
        int haveBounceBack = 0;
        applyModifier(c);
        c.heal(damage);
        if (haveBounceBack <= 0)
        {
            Destroy(gameObject);
        }
    }
    
    /// <summary>
    /// Reverse of the enemy rule: debuffs are applied only through mirror and skipped when it
    /// returns null, while other powers are copied onto the creature.
    /// </summary>
    protected override void applyModifier(creature r)
    {

        if (modifier != null)
        {
            foreach (power p in modifier.powerApplied)
            {
                if (p.isDebuff)
                {
                    power mirroredPower = p.mirror();
                    if (mirroredPower != null)
                    {
                        r.applyPower(mirroredPower);
                    }
                }
                else
                {
                    r.applyPower(p.makecopy());
                }
            }
        }
    }

}

/// <summary>
/// Area heal spawned by healBullet: it lasts half a second, is sized from range like damageHitBox,
/// and heals each friendly creature entering it except originalTarget.
/// </summary>
public class healingHitBox : healBullet
{
    public GameObject originalTarget;
    public float range;

    private void Start()
    {
        StartCoroutine(destruct());
        gameObject.transform.localScale = new Vector3(range * 2 * 3.3f, range * 2 * 3.3f, 1);
    }

    // Update is called once per frame
    void Update()
    {
        // do nothing
    }

    protected override void OnTriggerEnter(Collider other)
    {
        creature onHit = null;
        if (other.tag == "FriendlyCreature")
        {
            onHit = other.GetComponent<creature>();
        }

        if (onHit != null && !other.gameObject.Equals(originalTarget))
        {
            applyModifier(onHit);
            onHit.heal(damage);
        }
    }

    IEnumerator destruct()
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(this.gameObject);
    }
}

/// <summary>
/// Straight-line enemy bullet with no target; angle is in radians because it is passed to Mathf.Cos
/// and Mathf.Sin.
/// </summary>
public class targetlessBullet : abstractBullet
{
    public float angle;
    public runic source;
    [SerializeField] public GameObject explodeHitbox;

    void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();
    }


    /// <summary>
    /// Unlike bullet, a repeat contact with the same collider returns here, so a piercing bullet
    /// damages each enemy at most once. Powers are applied before damage in this class, the reverse
    /// of bullet's order, and the bullet is destroyed after its first enemy unless canPierce is
    /// set.
    /// </summary>
    protected override void OnTriggerEnter(Collider other)
    {
        if (pierced.Contains(other.gameObject))
            return; // requires simpler dupe check for piercable bullets
        pierced.Add(other.gameObject);

        
        Enemy onHit = null;
        if (other.tag == "Enemy")
        {
            onHit = other.GetComponent<Enemy>();

        }

        if (onHit != null)
        {
            
            if ((modifier != null && modifier.specialAttackGrantee[4] > 0) 
                || modifier.explodeOnBurntTarget > 0 && onHit.hasPower("Burn"))
            {
                explodeHitbox.GetComponent<damageHitBox>().originalTarget = onHit.gameObject;
                explodeHitbox.GetComponent<damageHitBox>().damage = damage;
                explodeHitbox.GetComponent<damageHitBox>().range = Mathf.Max(modifier.specialAttackGrantee[4], modifier.explodeOnBurntTarget);
                explodeHitbox.GetComponent<damageHitBox>().source = source;
                explodeHitbox.GetComponent<damageHitBox>().modifier = modifier.makecopy();
                explodeHitbox.GetComponent<damageHitBox>().bulleteffect = bulleteffect;
                Instantiate(explodeHitbox, transform.position, Quaternion.identity);
            }
            
            // applies a multiplier to monster gold drop
            if (modifier != null && modifier.rewardMult != 1)
            {
                onHit.rewardMult *= modifier.rewardMult;
            }

            applyNonPowerModifier();

            applyModifier(onHit);
            
            onHit.takeDamage(damage, source);
            if (!canPierce)
            {
                Destroy(gameObject);
            }
            
            
            

        }
    }

    public override void move()
    {
        // Translate works in the bullet's local axes, so angle is measured from its own x axis:
        // angle 0 moves along +x and π/2 along +y, by speed × deltaTime per frame.
        transform.Translate(speed * Time.deltaTime * Mathf.Cos(angle), speed * Time.deltaTime * Mathf.Sin(angle),
            0);
        
        // Only the positive bounds are checked; shots going left or down are removed by the
        // ten-second lifetime from Start.
        if (transform.position.x > 100 || transform.position.y > 100)
        {
            Destroy(gameObject);
        }
        
    }
    
}
