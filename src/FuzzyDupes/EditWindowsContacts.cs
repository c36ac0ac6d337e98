/*
 * Deletes Windows contacts for a project. OpenConnection needs a project, creates a contacts
 * reader and reads an optional Path connection parameter. DeleteRecord hands the record ID, as a
 * file path, to that reader. CloseConnection drops the reader, so deletes only work between an
 * open and a close.
 */
using VALSANO.UniversalDB;
using VALSANO.Common;

namespace FuzzyDupes
{
    internal class EditWindowsContacts : EditBase
    {

        #region " Members "
        private clsWindowsContactsReader ContactsReader;
        private string m_Path = "";
            #endregion

            #region " Utility Functions "

            public override bool OpenConnection()
        {
        // Without a project there are no connection parameters to read, so opening fails.
        if (pProject == null)
        {
            return false;
        }

        ContactsReader = new clsWindowsContactsReader();
      
        // Reset so that reopening without a Path parameter doesn't keep the previous path.
        m_Path = "";
        if (pProject.ConnectionParams.ContainsKey("Path"))
        {
            m_Path = pProject.ConnectionParams["Path"].SafeString();
        }
        return true;

    }

        public override void CloseConnection()
        {
            if (ContactsReader!=null)
            {
                ContactsReader = null;
            }
        }

        public override bool DeleteRecord( object ID)
        {
            if (pProject == null)
            {
                return false;
            }
            // Covers calls made before OpenConnection or after CloseConnection.
            if (ContactsReader == null)
            {
                return false;
            }

            // The ID is turned into a string with SafeString and treated as the contact's file
            // path.
            return ContactsReader.DeleteItemByFilePath(ID.SafeString());
        }

            #endregion
    }
}
