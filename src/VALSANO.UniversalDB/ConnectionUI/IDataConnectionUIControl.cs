/*
 * A control that receives connection properties through Initialize and loads them through
 * LoadProperties.
 */
namespace VALSANO.UniversalDB.ConnectionUI
{
    public interface IDataConnectionUIControl
    {
        void Initialize(IDataConnectionProperties connectionProperties);
        void LoadProperties();
    }
}
