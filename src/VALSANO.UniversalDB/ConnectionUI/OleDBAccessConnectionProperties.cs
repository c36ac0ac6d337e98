using System;
using System.Data.OleDb;

namespace VALSANO.UniversalDB.ConnectionUI
{
    /// <summary>
    /// OLE DB connection properties of an Access database file. Setting "Data Source" picks the
    /// provider unless one was chosen by hand: ACE for .accdb and in a 64-bit process, else Jet 4.0.
    /// </summary>
    public class OleDBAccessConnectionProperties
    {
        private readonly OleDbConnectionStringBuilder Properties = new OleDbConnectionStringBuilder();
        protected bool _userChangedProvider;

        public object this[string propertyName]
        {
            get { return this.Properties.TryGetValue(propertyName, out object value) ? value : null; }
            set
            {
                this.Properties[propertyName] = value;
                if (string.Equals(propertyName, "Data Source", StringComparison.OrdinalIgnoreCase))
                    this.OnDataSourceChanged(this, EventArgs.Empty);
            }
        }

        protected virtual void OnDataSourceChanged(object sender, EventArgs e)
        {
            if (!_userChangedProvider)
                this["Provider"] = modGlobal.Is64bit || VALSANO.Common.Strings.GetExtension(this["Data Source"] as string, false).ToLowerInvariant() == "accdb"
                    ? "Microsoft.ACE.OLEDB.12.0" : "Microsoft.Jet.OLEDB.4.0";
        }

        public string ToFullString()
        {
            return this.Properties.ConnectionString;
        }
    }
}
