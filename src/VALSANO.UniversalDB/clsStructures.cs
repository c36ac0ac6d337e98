/*
 * Holds the set of import fields and which source field each one is mapped to.
 * ImportFieldCollection keeps ImportFieldEntry objects in order and also indexes them in a
 * Dictionary keyed by Fieldname, so lookups by field name avoid a scan while lookups by display
 * name still scan. Mappings are made through AssignField and undone by ClearAssignments.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace VALSANO.UniversalDB
{
    public class ImportFieldEntry
    {
        public string Fieldname;
        public string Displayname;
        public bool Required;

        /// <summary>
        /// AssignField and ClearAssignments keep this equal to AssignedField being non-empty.
        /// </summary>
        public bool assigned;
        //if this is an extra entry, assigned to which extra or standard field?
        public string AssignedField;

        public ImportFieldEntry()
        {
            this.Required = false;
            this.assigned = false;
            this.AssignedField = "";
            return;
        }

        /// <summary>
        /// An empty name unassigns the entry: AssignField("") sets assigned to false and
        /// AssignedField to empty.
        /// </summary>
        public void AssignField(string AssignedFieldname)
        {
            this.assigned = (AssignedFieldname != "");
            this.AssignedField = AssignedFieldname;
            return;
        }
    }

    //A special collection for this structure
    public class ImportFieldCollection : Collection<ImportFieldEntry>
    {       // add hashtable, because linear search is so slow
        //key is fieldname
        Dictionary<string, ImportFieldEntry> FieldnameHash;

        public ImportFieldCollection()
        {
            this.FieldnameHash = new Dictionary<string, ImportFieldEntry>();
        }

        /// <summary>
        /// Returns null when no entry has this name; a null Fieldname makes ContainsKey throw
        /// ArgumentNullException.
        /// </summary>
        public ImportFieldEntry FindFieldname(string Fieldname)
        {
            if (this.FieldnameHash.ContainsKey(Fieldname))
                return this.FieldnameHash[Fieldname];
            else
                return null;
        }

        /// <summary>
        /// Linear, case-sensitive scan that returns the first entry whose Displayname matches, or
        /// null.
        /// </summary>
        public ImportFieldEntry FindDisplayname(string Displayname)
        {
            foreach (ImportFieldEntry ifEntry in Items)
                if (ifEntry.Displayname == Displayname)
                {
                    return ifEntry;
                }
            return null;
        }

        /// <summary>
        /// A duplicate Fieldname is still appended, but the dictionary keeps pointing at the first
        /// entry, so FindFieldname and AssignField act on the earlier one. Only this Add and
        /// ClearItems update FieldnameHash, so entries added or removed through other inherited
        /// members are not reflected in it.
        /// </summary>
        public ImportFieldEntry Add(string Fieldname, string Displayname, bool Required)
        {
            ImportFieldEntry ifEntry = new ImportFieldEntry();
            ifEntry.Fieldname = Fieldname;
            ifEntry.Displayname = Displayname;
            ifEntry.Required = Required;

            if (!this.FieldnameHash.ContainsKey(Fieldname))
                this.FieldnameHash.Add(Fieldname, ifEntry);
            base.Add(ifEntry);

            return ifEntry;
        }

        /// <summary>
        /// Also clears the dictionary, so both stores are empty after Clear().
        /// </summary>
        protected override void ClearItems()
        {
            base.ClearItems();
            this.FieldnameHash.Clear();
        }

        /// <summary>
        /// Returns false and changes nothing when no entry has that name.
        /// </summary>
        public bool AssignField(string Fieldname, string AssignedFieldname)
        {
            ImportFieldEntry ifEntry = this.FindFieldname(Fieldname);
            if (ifEntry == null)
                return false;
            ifEntry.AssignField(AssignedFieldname);
            return true;
        }

        public void ClearAssignments()
        {
            foreach (ImportFieldEntry ifEntry in Items)
            {
                ifEntry.assigned = false;
                ifEntry.AssignedField = "";
            }
        }

    }//ImportFieldCollection
}
