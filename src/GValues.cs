using UnityEngine;

/// <summary>
/// Game values that several files share: the ammo of the guns that read theirs from here and the
/// life of the brick head.
/// </summary>
public static class GValues
{
    public enum INTVALUE
    {
        shotgunAmmo,
        laserAmmo,
        rocketAmmo,
        brickHealth
    }

    public static int Get(INTVALUE v)
    {
        switch (v)
        {
            case INTVALUE.shotgunAmmo:
                return 6;
            case INTVALUE.laserAmmo:
                return 4;
            case INTVALUE.rocketAmmo:
                return 4;
            case INTVALUE.brickHealth:
                return 5;
        }
        return 0;
    }
}
