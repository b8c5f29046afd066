/*
 * Delegate type for callbacks that take no arguments and return nothing.
 */
namespace Marathon.Mobile.Utilities
{
    public delegate void MethodInvoker();
}
