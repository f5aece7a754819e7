namespace AnimationOrTween
{
    /// <summary>
    /// The condition that will cause the script to disable after Active Animation completes.
    /// </summary>

    public enum DisableCondition
    {
        /// <summary>
        /// These values line up with Direction, so the two can be compared as ints.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }
}
