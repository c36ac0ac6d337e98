using System;
using System.Collections.Generic;
using System.Globalization;

namespace VALSANO.UniversalDB.WindowsContacts
{
    [Serializable()]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class DateCollection : List<Date>
    {
        /// <summary>
        /// The value of the first readable date of the requested type, in UTC as the file stores
        /// it; DateTime.MinValue, the no-date value, when there is none.
        /// </summary>
        public DateTime GetDate(DateTypes DateType)
        {
            DateTime dtValue;
            foreach (Date oDate in this)
            {
                if (oDate != null && oDate.DateType == DateType && DateTime.TryParse(oDate.Value, CultureInfo.InvariantCulture,
                    DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out dtValue)) return dtValue;
            }
            return DateTime.MinValue;
        }
    }

    [Serializable()]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class Date : LabeledEntry
    {
        public string Value;

        public DateTypes DateType
        {
            get
            {
                if (HasLabel("wab:Birthday")) return DateTypes.Birthday;
                if (HasLabel("wab:Anniversary")) return DateTypes.Anniversary;
                return DateTypes.Undefined;
            }
        }
    }
}
