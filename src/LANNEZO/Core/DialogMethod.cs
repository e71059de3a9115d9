/*
 * Callback signature that receives a dialog's DialogResult, either OK or NG.
 */
namespace LANNEZO.Core
{
    public delegate void DialogMethod(DialogResult result);
}
