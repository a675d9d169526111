// The enemy part of the scene builder (issue 7): the enemy prefab (waveManager.enemy; one for every type, the type
// is given at spawn), the puppet prefab that enslave loads ("otherPrefabs/Puppet") and SummonSkeleton's puppet.
// The battle front is built by SceneBuilder.cs.
using UnityEngine;

public partial class SceneBuilder
{
    partial void BuildEnemies()
    {
        runic r = runicPrefab.GetComponent<runic>();   // its health bar and floating text serve enemies and puppets too

        GameObject enemyPrefab = Prefab("Enemy", typeof(Enemy));
        enemyPrefab.tag = "Enemy";
        Col(enemyPrefab, 1f);
        Enemy e = enemyPrefab.GetComponent<Enemy>();
        e.enemyImage = Sprite("image", enemyPrefab.transform);
        e.healthBar = r.healthBarPrefab;
        e.damageText = r.animatedTextPrefab;
        waves.enemy = e;

        GameObject puppetPrefab = Prefab("Puppet", typeof(puppet));
        puppetPrefab.tag = "FriendlyCreature";
        Col(puppetPrefab, 1f);
        puppet p = puppetPrefab.GetComponent<puppet>();
        p.puppetSprite = Sprite("image", puppetPrefab.transform);
        p.healthBar = r.healthBarPrefab;
        Resource("otherPrefabs/Puppet", puppetPrefab);
        Resources.Load<SummonSkeleton>("skillsPrefab/SummonSkeleton").puppet = puppetPrefab;
    }
}
