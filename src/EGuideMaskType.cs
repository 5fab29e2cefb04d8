/// <summary>
/// Mask of a guide step, the int in GuideAttr.maskType. 0 shows no mask.
/// </summary>
public enum EGuideMaskType
{
    /// <summary>
    /// The guide background "Client/UI Root/Guide/bg" covers the screen, and the step moves its
    /// widget onto it so only that widget stays usable.
    /// </summary>
    MaskBg_ClickEvent = 1,
    /// <summary>
    /// The background covers the screen, and the widget stays where it is.
    /// </summary>
    MaskBg_WithClickEvent = 2,
}
