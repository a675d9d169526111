// anything on the battlefield that powers can be applied to and that can be hurt or healed
public interface creature
{
    void addPowerToRemove(power p);
    void applyPower(power p);
    /// <summary>
    /// In runic, isPercentage reads amount as a percent of max health.
    /// </summary>
    void delayLoseHealth(float amount, float seconds, runic source = null, bool isPercentage = false);
    float getMaxHealth();
    bool hasPower(string pid);
    void heal(float amount);
    void takeDamage(float amount);
}
