using UnityEngine;

[CreateAssetMenu(menuName = "Powerups/Healthbuff")]
public class HealthBuff : PowerupEffect
{
    public int amount;
    /// <summary>
    /// Does nothing if the target lacks a PlayerBehaviour.
    /// </summary>
    public override void Apply(GameObject target)
    {
        PlayerBehaviour playerController = target.GetComponent<PlayerBehaviour>();
        if (playerController != null)
        {
            playerController.GainHealth(amount);
        }
    }
    public override void Remove(GameObject target)
    {
        

    }
}
