namespace AnimationOrTween
{
    /// <summary>
    /// The direction in which the tween will play.
    /// </summary>

    public enum Direction
    {
        /// <summary>
        /// Reverse and Forward use the same values, -1 and 1, as DisableCondition.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }
}
