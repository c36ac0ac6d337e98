/*
 * Supplies three editors that delete one record per call by its ID value, each for one kind of
 * data source. The caller first calls OpenConnection, which stores a handle in a field. It then
 * calls DeleteRecord once per row and finally CloseConnection or disposal. DeleteRecord returns
 * false when the project or the handle is missing. The generic database editor builds its SQL with
 * a literal value, the SQL Server editor passes the value as the parameter @ID, and the
 * contact-folder editor forwards the ID to a dialog form.
 */
namespace FuzzyDupes
{
    using VALSANO.Common;
    using VALSANO.UniversalDB;
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;

    internal class EditADODB : EditBase
    {
        private DbConnection Conn;

        /// <summary>
        /// Errors from Close are swallowed so that Dispose and the reset to null always run.
        /// </summary>
        public override void CloseConnection()
        {
            if (this.Conn != null)
            {
                try
                {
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
            if (this.Conn == null)
            {
                return false;
            }
            string idColumn = UniversalDB.QuoteIdentifier(base.pProject.ID, base.pProject.UDB.QuotedIdentifiers);
            string deleteSql = "delete from " + base.pProject.UDB.CompleteTablename + " WHERE " + idColumn + "=";
            string idLiteral = "";
            // Strings are quoted by doubling inner quotes (O'Brien becomes 'O''Brien'); other
            // types are appended through ToString, so 42 gives =42.
            if (ID.GetType() == typeof(string))
            {
                idLiteral = "'" + ID.ToString().Replace("'", "''") + "'";
            }
            else
            {
                idLiteral = ID.ToString();
            }
            DbCommand command = null;
            try
            {
                command = this.Conn.CreateCommand();
                command.CommandText = deleteSql + idLiteral;
                command.ExecuteNonQuery();
            }
            catch (Exception exception)
            {
                // The command is disposed in finally, and the exception reaches DeleteRecords,
                // which counts the row as not deleted.
                throw exception;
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
            // The connection comes from the project's ConnectionParams; a null result makes the
            // open fail.
            this.Conn = base.pProject.UDB.OpenDotNetDatalinkConnection(base.pProject.ConnectionParams);
            if (this.Conn == null)
            {
                return false;
            }
            return true;
        }
    }

    internal class EditOutlook : EditBase
    {
        private frmSelectOutlookContactFolder DlgOutlook;

        public override void CloseConnection()
        {
            if (this.DlgOutlook != null)
            {
                this.DlgOutlook.CloseOutlook();
                this.DlgOutlook.Dispose();
                this.DlgOutlook = null;
            }
        }

        public override bool DeleteRecord(object ID)
        {
            if (base.pProject == null)
            {
                return false;
            }
            if (this.DlgOutlook == null)
            {
                return false;
            }
            return this.DlgOutlook.DeleteItem(ID.ToString());
        }

        public override bool OpenConnection()
        {
            if (base.pProject == null)
            {
                return false;
            }
            // The dialog form serves as the handle; once a project is set, opening always
            // succeeds.
            this.DlgOutlook = new frmSelectOutlookContactFolder();
            this.DlgOutlook.InitDelete();
            return true;
        }
    }

    internal class EditSQLServer : EditBase
    {
        private SqlConnection Conn;

        public override void CloseConnection()
        {
            if (this.Conn != null)
            {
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
            // Unlike the generic editor, this one also requires the connection to be in the Open
            // state.
            if ((this.Conn == null) || (this.Conn.State != ConnectionState.Open))
            {
                return false;
            }
            string idColumn = UniversalDB.QuoteIdentifier(base.Project.ID, base.Project.UDB.QuotedIdentifiers);
            string deleteSql = "delete from " + base.pProject.UDB.CompleteTablename + " WHERE " + idColumn + "=";
            string idParameter = "@ID";
            SqlCommand command = new SqlCommand
            {
                Connection = this.Conn
            };
            // AddWithValue takes the SQL type from the runtime type of ID.
            command.Parameters.AddWithValue("@ID", ID);
            command.CommandText = deleteSql + idParameter;
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                command.Dispose();
            }
            return true;
        }

        public override bool OpenConnection()
        {
            if (base.pProject == null)
            {
                return false;
            }
            this.Conn = base.pProject.UDB.OpenSQLServerConnection(base.pProject.ConnectionParams);
            if (this.Conn == null)
            {
                return false;
            }
            return true;
        }
    }
}
