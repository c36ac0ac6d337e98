/*
 * Chooses the OLE DB provider and Excel extended properties for a connection each time its data
 * source changes. The source-change handler of the Access connection properties is overridden. A
 * user-chosen provider is left in place. Otherwise a 64-bit process gets ACE 12.0, and a 32-bit
 * one chooses by file extension.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.OracleClient;

using System.Windows.Forms;
using VALSANO.VisualStyles;
using VALSANO.Common;
using Microsoft.Win32;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using Janus.Windows;
using Janus.Windows.UI;
using Janus.Windows.UI.CommandBars;
using Janus.Windows.UI.Dock;
using Janus.Windows.UI.Tab;

namespace VALSANO.UniversalDB.ConnectionUI
{
    public class OleDBExcelConnectionProperties : OleDBAccessConnectionProperties
    {
        protected override void OnDataSourceChanged(object sender, EventArgs e)
        {
            // Reset on every source change, even when the user chose the provider: the first row
            // is read as column names, and IMEX=1 reads mixed-type columns as text. Jet 4.0 below
            // knows no Excel 12.0 and gets Excel 8.0.
            this["Extended Properties"] = "Excel 12.0;HDR=Yes;IMEX=1";
            // A user's provider choice is kept, and only the extended properties reset above
            // apply.
            if (!_userChangedProvider)
            {
                if (modGlobal.Is64bit == true)
                    this["Provider"] = "Microsoft.ACE.OLEDB.12.0";
                else
                {
                    string path = this["Data Source"] as string;
                    path = path.Trim();
                    // The extension is lowercased, so "XLSX" and "xlsx" pick the same provider.
                    string extension = VALSANO.Common.Strings.GetExtension(path, false).ToLowerInvariant();
                    switch (extension)
                    {
                        // These newer workbook formats go to ACE and keep the Excel 12.0
                        // properties set above.
                        case "xlsx":
                        case "xlsm":
                        case "xlsb":
                            {
                                this["Provider"] = "Microsoft.ACE.OLEDB.12.0";
                                break;
                            }
                        case "xls":
                            {
                                this["Provider"] = "Microsoft.Jet.OLEDB.4.0"; 
                                this["Extended Properties"] = "Excel 8.0;HDR=Yes;IMEX=1";
                                break;
                            }
                        // Any other extension, including none, is handled like .xls with Jet and
                        // Excel 8.0.
                        default:
                            {
                                this["Provider"] = "Microsoft.Jet.OLEDB.4.0"; 
                                this["Extended Properties"] = "Excel 8.0;HDR=Yes;IMEX=1";
                                break;
                            }

                    }
                }
            }
        }
    }
}
