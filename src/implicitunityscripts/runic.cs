using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class runic : placeableObject, creature
{
    public static Color[] qualityColors = new Color[5];
    public static string[] qualityColorStrings = new string[5];
    public string runicID;
    public string runicName;
    public int level;
    public float range;
    public float attack;
    public float armor;
    public float attackSpeed;
    public float haste;
    public float health;
    public float currentHealth;
    public float currentMana;
    public float maxMana;
    public float currentXP;
    public float baseXP;
    public float requiredXP;
    public bool isdead;
    public float[] specialAttackChance;
    public ArrayList powers = new ArrayList();
    public skill inherentSkill;
    public abstractEquipment equipped1;

    public List<abstractKind> getRunicClass() { throw new System.NotImplementedException(); }
    public List<abstractKind> getRunicRace() { throw new System.NotImplementedException(); }
    public attackmodifier getAttackModifier() { throw new System.NotImplementedException(); }
    public float getSkillBoost() { throw new System.NotImplementedException(); }
    public bool getValidity() { throw new System.NotImplementedException(); }
    public bool canMergeBy2() { throw new System.NotImplementedException(); }
    public bool isEquivalent(runic other) { throw new System.NotImplementedException(); }
    public bool isEquivalent(string runicID, int star) { throw new System.NotImplementedException(); }
    public bool equip(abstractEquipment e) { throw new System.NotImplementedException(); }
    public void absorbXP(runic other, float ratio, bool xpWarning) { throw new System.NotImplementedException(); }
    public void sacrificeToEquipment(Vector3 position, bool p2) { throw new System.NotImplementedException(); }
    public void resetAllStats() { throw new System.NotImplementedException(); }
    public void resetStarsByStar() { throw new System.NotImplementedException(); }
    public void endOfSecond() { throw new System.NotImplementedException(); }
    public void endOfWave() { throw new System.NotImplementedException(); }
    public void onEnemySpawn(Enemy e) { throw new System.NotImplementedException(); }
    public void applyPower(power p) { throw new System.NotImplementedException(); }
    public void addPowerToRemove(power p) { throw new System.NotImplementedException(); }
    public bool hasPower(string pid) { throw new System.NotImplementedException(); }
    public power findPowerByStr(string pid) { throw new System.NotImplementedException(); }
    public void removePowerByStr(string pid) { throw new System.NotImplementedException(); }
    public void heal(float amount) { throw new System.NotImplementedException(); }
    public void takeDamage(float amount) { throw new System.NotImplementedException(); }
    public void loseHealth(float amount, Enemy source) { throw new System.NotImplementedException(); }
    public void delayLoseHealth(float health, float seconds, runic source = null, bool isPercentage = false) { throw new System.NotImplementedException(); }
    public float getMaxHealth() { throw new System.NotImplementedException(); }
    public void regenMana(float amount) { throw new System.NotImplementedException(); }
    public void generateAnimatedText(string prefix, string content, string postfix, Color color, float stayTime) { throw new System.NotImplementedException(); }
    public bool attackAction(float damage, attackmodifier modifier, GameObject target, bool p4, bool p5, bool p6, bulletEffect effect, int p8 = 0) { throw new System.NotImplementedException(); }
    public void doMultiAttack(float damage, attackmodifier modifier, int count, float p4, bool p5, bool p6, bulletEffect effect) { throw new System.NotImplementedException(); }
    public void targetlessAttack(float damage, float speed, float angle, attackmodifier modifier, bool p5, bulletEffect effect) { throw new System.NotImplementedException(); }
    public void hitboxAttack(float damage, Vector3 offset, float range, attackmodifier modifier, bulletEffect effect = null) { throw new System.NotImplementedException(); }
}
