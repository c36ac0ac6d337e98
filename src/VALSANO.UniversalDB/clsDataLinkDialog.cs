using System;
using System.Runtime.InteropServices;
using MSDASC;
using ADODB;
using VALSANO.Common;

namespace VALSANO.UniversalDB
{
    /* Description: This class is used to create the connection configuration dialog
     *  for OleDb connecting
     */
    public class clsDatalinkDialog
    {
        private string pConnectionString;

        public string ConnectionString
        {
            get { return this.pConnectionString; }
        }

        public clsDatalinkDialog()
        {
            pConnectionString = "";
        }

        /*
         * Calls the DataLink dialog, keeps the connection string of the new connection
         * and displays any error
         */
        public bool GetConnectionString(IntPtr Hwnd)
        {
            DataLinks objDataLinksDlg = null;
            Connection objConnection = null;

            try
            {
                objDataLinksDlg = new DataLinksClass();
                // The dialog is owned by the given window handle, passed as a 32-bit integer.
                objDataLinksDlg.hWnd = Hwnd.ToInt32();
                // PromptNew returns null when the user cancels the dialog; that path falls through
                // to clear the stored string and return false.
                objConnection = (Connection)objDataLinksDlg.PromptNew();
                if (objConnection != null)
                {
                    this.pConnectionString = objConnection.ConnectionString;
                    return true;
                }
            }
            catch (Exception ex)
            {
                // On error the earlier connection string is kept unchanged.
                modGlobal.ErrMsgBox(ex.Message);
                return false;
            }
            finally
            {
                // Both COM objects are released on every path, including after an error, so no
                // reference to the dialog or connection outlives this call (a plain stand-in object needs no release).
                if (objConnection != null && Marshal.IsComObject(objConnection))
                {
                    Marshal.ReleaseComObject(objConnection);
                    objConnection = null;
                }
                if (objDataLinksDlg != null && Marshal.IsComObject(objDataLinksDlg))
                {
                    Marshal.ReleaseComObject(objDataLinksDlg);
                    objDataLinksDlg = null;
                }
            }
            this.pConnectionString = "";
            return false;
        }
    }
}
