/*
 * An operation that can be cancelled, with Cancel returning a bool result.
 */
namespace VALSANO.UniversalDB
{
    interface ICancelable
    {
        bool Cancel();
    }
}
