/*
 * A shaft holds at most one cog reference, which SetCog(null) clears, and reports success when
 * that cog's size equals requiredSize.
 */
using UnityEngine;

public class Level049Shaft : MonoBehaviour
{
    public int requiredSize;
    public float validSizeCogRotation;
    public float rotateBy;
    private Level049Cog cog;

    public Level049Cog GetCog()
    {
        return cog;
    }

    public void SetCog(Level049Cog targetCog)
    {
        cog = targetCog;
    }

    public bool IsRequiredCogPlaced()
    {
        return (cog != null && cog.size == requiredSize);
    }
}
