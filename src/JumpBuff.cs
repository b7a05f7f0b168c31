/*
 * Raises the target's jump impulse by amount on Apply and lowers it by the same amount on Remove.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Powerups/JumpBuff")]
public class JumpBuff : PowerupEffect
{
    public float amount;
    public override void Apply(GameObject target)
    {
        target.GetComponent<PlayerController>().force += amount;
        
    }

    public override void Remove(GameObject target){

        target.GetComponent<PlayerController>().force -= amount;
    }


}
