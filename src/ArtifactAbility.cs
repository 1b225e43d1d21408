/*
 * Holds a flat set of integer modifiers with no logic of its own. The comments group them into HP,
 * attack, defence, mana and player effects.
 */
using UnityEngine;


/// <summary>
/// As a struct it is copied on assignment and when passed, and a default value has every field at
/// zero.
/// </summary>
public struct ArtifactAbility
{
    // HP Recover
    public int chanceHPPotionRecover;

    // ATK
    public int criticalRate;
    public int meleeAttackRate;
    public int skillAttackRate;

    // DEF
    public int defenceRate;
    public int hpMaxRate;
    public int getGoldRate;
    public int kockbackRate;

    // MP
    public int manaRecoverRate;
    public int manaMaxRate;
    public int chanceManaRecover;
    public int rateManaRecover;

    // Player
    public int chanceDropGem;
    public int chanceProtect;
    public int chanceAirSkill;
    public int chanceAddSkill;
    public int numAddSkill;
    public int chanceHPRecover;
    public int rateHPRecover;
    public int chanceManaPotionRecover;
    public int chanceCriticalKnockback;
    public int rateTreasureReward;
    public int chanceExplosion;


}
