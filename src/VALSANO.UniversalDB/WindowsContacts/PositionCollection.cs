/*
 * Holds a contact's positions (company, job title, department and office), each labelled through
 * LabeledEntry. They are kept in a list that can find the first entry with a given address type.
 * Both types are serializable and expand in a property grid.
 */
using System;
using System.Collections.Generic;

namespace VALSANO.UniversalDB.WindowsContacts
{
    [Serializable()]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class PositionCollection : List<Position>
    {
        /// <summary>
        /// The first position labelled with the requested type, or null.
        /// </summary>
        public Position GetPosition(AddressTypes AddressType)
        {
            foreach (Position oPosition in this)
            {
                // Null entries are skipped, so a list with gaps can still be searched.
                if (oPosition != null && oPosition.AddressType == AddressType) return oPosition;
            }
            return null;
        }
    }

    [Serializable()]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class Position : LabeledEntry
    {
        public string Company;
        public string JobTitle;
        public string Department;
        public string Office;
    }
}
