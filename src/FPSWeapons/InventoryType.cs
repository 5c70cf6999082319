namespace FPSWeapons
{
    /// <summary>
    /// Weapons first, then the consumables. The store and MenuPlayer index weapons by the value,
    /// and purchases are stored under the name, so neither order nor names may change.
    /// </summary>
    public enum InventoryType
    {
        SMG,
        PDR,
        AMRifle,
        Sniper,
        M64C,
        Qk,
        RPG,
        CQ16,
        Carbine,
        Remoter,
        Blaster,
        Health,
        Shield,
        Ammo
    }
}
