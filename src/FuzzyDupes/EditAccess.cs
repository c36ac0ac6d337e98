/*
 * Deletes records from the project's Access data source over one OLE DB connection held by the
 * instance. OpenConnection must run first, since DeleteRecord returns false when there is no
 * project or the connection is missing or not open. CloseConnection disposes the connection and
 * clears the field, so calling it twice or before opening does nothing.
 */
namespace FuzzyDupes
{
    using VALSANO.Common;
    using VALSANO.UniversalDB;
    using System;
    using System.Data;
    using System.Data.OleDb;

    internal class EditAccess : EditBase
    {
        /// <summary>
        /// Null until OpenConnection succeeds and again after CloseConnection.
        /// </summary>
        private OleDbConnection Conn;

        public override void CloseConnection()
        {
            if (this.Conn != null)
            {
                try
                {
                    // Errors from Close are swallowed so that Dispose and clearing the field still
                    // run.
                    this.Conn.Close();
                }
                catch (Exception)
                {
                }
                this.Conn.Dispose();
                this.Conn = null;
            }
        }

        public override bool DeleteRecord(object ID)
        {
            if (base.pProject == null)
            {
                return false;
            }
            if ((this.Conn == null) || (this.Conn.State != ConnectionState.Open))
            {
                return false;
            }
            string idColumn = UniversalDB.QuoteIdentifier(base.pProject.ID, base.pProject.UDB.QuotedIdentifiers);
            // Table and key column come from the project, and the key column is quoted by the
            // project's rule; only the key value goes in as a parameter.
            string deleteSql = "delete from " + base.pProject.UDB.CompleteTablename + " WHERE " + idColumn + "=";
            // OLE DB parameters are positional: "?" takes the key value, typed by the provider.
            OleDbCommand command = null;
            try
            {
                command = new OleDbCommand(deleteSql + "?", this.Conn);
                command.Parameters.AddWithValue("@ID", ID);
                // True is returned even when no row matched; an exception from the database
                // reaches the caller after the command is disposed.
                command.ExecuteNonQuery();
            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();
                    command = null;
                }
            }
            return true;
        }

        public override bool OpenConnection()
        {
            if (base.pProject == null)
            {
                return false;
            }
            // Any earlier connection in the field is replaced without being closed here.
            this.Conn = base.pProject.UDB.OpenAccessConnection(base.pProject.ConnectionParams);
            if (this.Conn == null)
            {
                return false;
            }
            return true;
        }
    }
}
