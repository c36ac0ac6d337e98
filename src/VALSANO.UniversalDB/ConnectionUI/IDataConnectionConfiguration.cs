/*
 * Paired get and save calls that persist the chosen data source and provider as strings.
 */
namespace VALSANO.UniversalDB.ConnectionUI
{
    public interface IDataConnectionConfiguration
    {
        string GetSelectedSource();
        void SaveSelectedSource(string source);
        string GetSelectedProvider();
        void SaveSelectedProvider(string provider);
    }
}
