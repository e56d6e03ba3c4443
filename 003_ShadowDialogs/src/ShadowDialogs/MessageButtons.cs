/*
 * Two enums listing button combinations and icon kinds, numbered from zero.
 */
namespace ShadowDialogs
{
    public enum MessageButtons
    {
        OK,
        OKCancel,
        YesNo,
        YesNoCancel,
        RetryCancel
    }

    public enum MessageIcon
    {
        None,
        Question,
        Info,
        Sad
    }
}
