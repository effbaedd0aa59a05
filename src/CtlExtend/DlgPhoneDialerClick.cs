/*
 * Declares a handler type that receives the sender and one character value.
 */
namespace TorsaRen.CtlExtend
{
    public delegate void dlgPhoneDialerClick(object sender,char value);
}
