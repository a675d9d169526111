using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour, creature
{
    public float attack;
    public float health;
    public bool isBoss;
    public float rewardMult = 1;
    public SpriteRenderer enemyImage;
    public enemyData enemydata;

    public void addPowerToRemove(power p) { throw new System.NotImplementedException(); }
    public void applyPower(power p) { throw new System.NotImplementedException(); }
    public void applyPower(power p, bool p2) { throw new System.NotImplementedException(); }
    public void delayLoseHealth(float health, float seconds, runic source = null, bool isPercentage = false) { throw new System.NotImplementedException(); }
    public float getMaxHealth() { throw new System.NotImplementedException(); }
    public bool hasPower(string pid) { throw new System.NotImplementedException(); }
    public void heal(float amount) { throw new System.NotImplementedException(); }
    public void takeDamage(float amount) { throw new System.NotImplementedException(); }
    public void takeDamage(float amount, runic source, bool p3 = false, bool isCritical = false) { throw new System.NotImplementedException(); }
    public void applyKnockBack(float amount, bool p2) { throw new System.NotImplementedException(); }
    public void taunted(puppet p) { throw new System.NotImplementedException(); }
    public void endOfSecond() { throw new System.NotImplementedException(); }
}
