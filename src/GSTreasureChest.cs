/*
 * A treasure chest holds a reward category and a reward that is drawn lazily. Identify asks
 * GSTreasureChestManager for a random reward of the chest's type once, then marks the chest
 * identified so later calls keep that reward. Both constructors are private.
 */
using UnityEngine;

public enum GSTreasureChestType
{
    Unique, Rare, Common,
    MoneyReward,
    EquipmentReward,
    TrinketReward    
}

public class GSTreasureChest
{
    public GSTreasureChestType type;
    public GSReward reward;
    public bool identified;

    private GSTreasureChest(GSTreasureChestType type)
    {
        this.type = type;
        this.reward = null;
        this.identified = false;
    }

    /// <summary>
    /// Supplying the reward marks the chest identified, so Identify never replaces it.
    /// </summary>
    private GSTreasureChest(GSTreasureChestType type, GSReward reward)
    {
        this.type = type;
        this.reward = reward;
        this.identified = true;
    }

    public void Identify()
    {
        if (identified)
            return;

        reward = GSTreasureChestManager.GetRandomReward(type);
        identified = true;
    }
}
