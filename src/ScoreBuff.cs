/*
 * Adds multiplierAmount directly to the target's score once. Remove is empty, so the points
 * remain.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Powerups/ScoreBuff")]
public class ScoreBuff : PowerupEffect
{
    public int multiplierAmount;

    public override void Apply(GameObject target)
    {
        target.GetComponent<PlayerBehaviour>().scoreCount += multiplierAmount;
    }

    public override void Remove(GameObject target){

    }
}
