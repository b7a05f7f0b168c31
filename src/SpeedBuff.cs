/*
 * Multiplies the target's MoveLeft speed and asks SpeedManager to scale spawned objects. Remove
 * resets only the target to its base speed.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Powerups/SpeedBuff")]
public class SpeedBuff : PowerupEffect
{
    public float amount = 2.0f;

    public override void Apply(GameObject target)
    {
        MoveLeft moveLeft = target.GetComponent<MoveLeft>();
        // Targets without MoveLeft get nothing, including the SpeedManager call.
        if (moveLeft != null)
        {
            moveLeft.ApplySpeedBoost(amount);
            SpeedManager.Instance.ApplySpeedBoost(amount);
            Debug.Log("Speed");
        }
    }

    
    public override void Remove(GameObject target){
        
        MoveLeft moveLeft = target.GetComponent<MoveLeft>();
        if (moveLeft != null){
            moveLeft.RestoreBaseSpeed();
        }
    }
}
