namespace FPSWeapons
{
    /// <summary>
    /// What an aircraft brings to its attack.
    /// </summary>
    public enum AircraftWeapons
    {
        None,
        BOMBER,
        ROCKET,
        Soldiers
    }

    /// <summary>
    /// Stages of one attack run, in order; None is idle.
    /// </summary>
    public enum HeliState
    {
        None,
        RunWay,
        Fly,
        Attack,
        Land
    }

    /// <summary>
    /// Kind of aircraft; only a field type so far, with no kinds defined.
    /// </summary>
    public enum AircraftType
    {
    }
}
