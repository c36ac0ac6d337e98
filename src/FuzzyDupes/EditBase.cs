/*
 * Base for record editors bound to a project, whose subclasses override OpenConnection,
 * DeleteRecord and CloseConnection; Dispose just calls CloseConnection.
 */
namespace FuzzyDupes
{
    public class EditBase
    {
        internal clsProject pProject;
        public virtual clsProject Project
        {
            get { return pProject; }
            set { pProject = value; }
        }

        /// <summary>
        /// This base opens nothing and reports failure; only overrides return true.
        /// </summary>
        public virtual bool OpenConnection()
        {
            return false;
        }

        public virtual bool DeleteRecord(object ID)
        {
            return false;
        }

        public virtual void CloseConnection()
        {
        }

        public virtual void Dispose()
        {
            CloseConnection();
        }
    }
}
