/*
 * Adds a fixed amount to the target's current health. Remove does nothing, so the gain stays after
 * the power-up ends.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Powerups/Healthbuff")]
public class HealthBuff : PowerupEffect
{
    public int amount;
    public override void Apply(GameObject target)
    {
        PlayerBehaviour playerBehaviour = target.GetComponent<PlayerBehaviour>();
        // Targets without a PlayerBehaviour are ignored.
        if (playerBehaviour != null)
        {
            playerBehaviour.GainHealth(amount);
        }
    }
    public override void Remove(GameObject target)
    {
        

    }
}
