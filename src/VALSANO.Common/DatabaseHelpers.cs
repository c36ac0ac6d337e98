/*
 * Builds a SQL Server connection string from separate settings through SqlConnectionStringBuilder,
 * which quotes values with special characters itself; the one static method holds no state and can
 * be called at any time.
 */
using System.Data.SqlClient;

namespace VALSANO.Common
{
    public static class DatabaseHelpers
    {
        /// <summary>With IntegratedSecurity the user and password are left out; an empty Database leaves the login's default.</summary>
        public static string GetSQLServerConnectionString(string Server, string Database, bool IntegratedSecurity, string User, string Password, int TimeoutSeconds)
        {
            SqlConnectionStringBuilder s = new SqlConnectionStringBuilder();
            s.DataSource = Server;
            if (!string.IsNullOrEmpty(Database))
                s.InitialCatalog = Database;
            s.IntegratedSecurity = IntegratedSecurity;
            if (!IntegratedSecurity)
            {
                s.UserID = User;
                s.Password = Password;
            }
            // ConnectTimeout is how many seconds opening the connection may take before the
            // attempt fails.
            s.ConnectTimeout = TimeoutSeconds;
            return s.ConnectionString;
        }
    }
}
