/*
 * Ranks run from Cadet (0) to TopGun (3), each with its display text.
 */
using System.ComponentModel;

public enum Rank
{
    [Description("CADET")]
    Cadet = 0,

    [Description("PILOT")]
    Pilot = 1,

    [Description("WARRIOR")]
    Warrior = 2,

    [Description("TOP GUN")]
    TopGun = 3
}
