/*
 * Base asset type for pickup effects that are applied to a target and later removed.
 */
using UnityEngine;

public abstract class PowerupEffect : ScriptableObject
{
    
    public abstract void Apply(GameObject target);

    public abstract void Remove(GameObject target);
}
