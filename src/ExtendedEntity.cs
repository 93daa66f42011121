/*
 * An Entity that can combine with any of several partners and can produce an item when used.
 * GetCombineWith returns the first non-null partner, so Cell's null check passes as long as any
 * partner is set. EqualsCombineWith matches against the whole array: with partners [null, A, B], B
 * is accepted. Use pushes usageResult into the inventory with zero duration.
 */
using UnityEngine;

public class ExtendedEntity : Entity
{
    public Entity[] combineWithEntities;
    public Entity usageResult;

    public override Entity GetCombineWith()
    {
        for (int i = 0; i < combineWithEntities.Length; i++)
        {
            if (combineWithEntities[i] != null)
            {
                return combineWithEntities[i];
            }
        }

        return null;
    }

    public override void Use()
    {
        if (usageResult != null)
        {
            usageResult.Push(0);
        }
    }

    public override bool EqualsCombineWith(Entity entity)
    {
        // A null entity never matches, so clicking through an empty reference cannot trigger a
        // combine.
        if (entity == null)
            return false;

        for (int i = 0; i < combineWithEntities.Length; i++)
        {
            if (combineWithEntities[i] != null && combineWithEntities[i].Equals(entity))
            {
                return true;
            }
        }

        return false;
    }
}
