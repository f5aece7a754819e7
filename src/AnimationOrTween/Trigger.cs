namespace AnimationOrTween
{
    /// <summary>
    /// How a tween should be activated.
    /// </summary>

    public enum Trigger
    {
        /// <summary>
        /// There are no explicit values: members are numbered from 0 in order, so inserting one
        /// renumbers every later trigger.
        /// </summary>
        OnClick,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
        OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse
    }
}
