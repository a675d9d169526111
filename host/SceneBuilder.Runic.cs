// The runic part of the scene builder (issue 6): the runic prefab and what it spawns (bullet, heal bullet,
// targetless bullet, damage and healing hit-boxes, the hit effect, floating text, health bar), the equipment
// prefab, and Resources "skillsPrefab/<class>" for every skill class of the game; the runic prefab is wired into
// gm.runic, player.startRunics, shopGrid.runic, cardPanel.runic, every item panel and the knapsack.
// Colliders grow with their scale as in Unity: a hit-box scales itself by its range, a runic stands at scale 3.2.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class SceneBuilder
{
    partial void BuildRunicPrefabs()
    {
        foreach (Type t in typeof(skill).Assembly.GetTypes())
            if (t.IsSubclassOf(typeof(skill))) Resource("skillsPrefab/" + t.Name, Prefab(t.Name, t));

        GameObject effect = Prefab("bulletEffectImage");
        Sprite("image", effect.transform);

        GameObject hitBoxPrefab = Prefab("hitBox", typeof(damageHitBox));
        Sprite("image", hitBoxPrefab.transform);
        Col(hitBoxPrefab, 0.5f);
        GameObject healingHitBoxPrefab = Prefab("healingHitBox", typeof(healingHitBox));
        Col(healingHitBoxPrefab, 0.5f);

        GameObject bulletPrefab = BulletPrefab("bullet", typeof(bullet));
        bullet b = bulletPrefab.GetComponent<bullet>();
        b.trail = Obj("trail", bulletPrefab.transform, typeof(TrailRenderer)).GetComponent<TrailRenderer>();
        b.bounceRange = Obj("bounceRange", bulletPrefab.transform);
        b.explodeHitbox = hitBoxPrefab;
        b.bulletEffectImage = effect;
        GameObject healBulletPrefab = BulletPrefab("healBullet", typeof(healBullet));
        healBullet h = healBulletPrefab.GetComponent<healBullet>();
        h.trail = Obj("trail", healBulletPrefab.transform, typeof(TrailRenderer)).GetComponent<TrailRenderer>();
        h.healingHitBox = healingHitBoxPrefab;
        GameObject targetlessBulletPrefab = BulletPrefab("targetlessBullet", typeof(targetlessBullet));
        targetlessBulletPrefab.GetComponent<targetlessBullet>().explodeHitbox = hitBoxPrefab;

        GameObject equipmentPrefab = Prefab("equipment", typeof(abstractEquipment));
        Col(equipmentPrefab, 1f);
        abstractEquipment e = equipmentPrefab.GetComponent<abstractEquipment>();
        e.equipmentSprite = Sprite("image", equipmentPrefab.transform);
        e.iconImage = e.objectImage = e.equipmentSprite.gameObject;
        GameObject canvas = Ui("canvas", equipmentPrefab.transform, typeof(Canvas));
        e.manaRing = Image("manaRing", canvas.transform);
        e.hoveredFrame = Ui("hoveredFrame", canvas.transform, typeof(textDisplay)).GetComponent<textDisplay>();
        e.hoveredFrame.title = Text("title", e.hoveredFrame.transform);
        e.hoveredFrame.description = Text("description", e.hoveredFrame.transform);

        runicPrefab = Prefab("runic", typeof(runic));
        runicPrefab.tag = "FriendlyCreature";
        runicPrefab.transform.localScale = new Vector3(3.2f, 3.2f, 0.1f);
        Col(runicPrefab, 1.5f / 3.2f);
        runic r = runicPrefab.GetComponent<runic>();
        r.iconImage = r.objectImage = Sprite("image", runicPrefab.transform).gameObject;
        r.bulletPrefab = bulletPrefab;
        r.healBulletPrefab = healBulletPrefab;
        r.targetlessBulletPrefab = targetlessBulletPrefab;
        r.hitBoxPrefab = hitBoxPrefab;
        r.equipmentPrefab = equipmentPrefab;
        r.animatedTextPrefab = Prefab("animatedText", typeof(TextMeshProUGUI));
        r.healthBarPrefab = Bar("healthBar", Prefab("runicHealthBar").transform).gameObject;

        gm.runic = r;
        player.startRunics = new runic[] { r };
        shopGridPrefab.GetComponent<shopGrid>().runic = r;
        cardPanel.runic = runicPrefab;
        knapsack.placableobject = runicPrefab;
        knapsack.equipment = equipmentPrefab;
        foreach (itemPanel p in itemPanels)
        {
            p.placableobject = runicPrefab;
            p.equipment = equipmentPrefab;
        }
    }

    GameObject BulletPrefab(string name, Type type)
    {
        GameObject g = Prefab(name, typeof(MeshRenderer), type);
        Col(g, 0.3f);
        return g;
    }
}
