/*
 * Lists three mouse action states, None, Hover and Click, valued 0 to 2.
 */
namespace TorsaRen.CtlExtend.ExButton
{
    public enum MouseActionType
    {
        None = 0,
        Hover = 1,
        Click = 2
    }
}
