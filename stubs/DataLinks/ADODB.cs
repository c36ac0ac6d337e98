// Stand-in for the ADODB COM library: only the connection's string, which the data-link dialog returns.
namespace ADODB
{
    public class Connection
    {
        public string ConnectionString { get; set; } = "";
    }
}
