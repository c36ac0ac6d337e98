/*
 * A list of label strings, each read from the text of a Label element, with a membership test that
 * EmailAddress.IsPreferred uses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace VALSANO.UniversalDB.WindowsContacts
{
    [Serializable()]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class LabelCollection : List<LabelClass>
    {
        /// <summary>
        /// Skips null items and compares with ==, so "preferred" does not match "Preferred"; an
        /// empty list gives false.
        /// </summary>
        public bool ContainsLabel(string Label)
        {
            foreach (LabelClass oLabel in this)
            {
                if (oLabel != null && oLabel.Label == Label) return true;
            }
            return false;
        }
    }

    [Serializable()]
    [System.Xml.Serialization.XmlRootAttribute("Label")]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class LabelClass
    {
        /// <summary>
        /// XmlText places the string in the element's own text content instead of in a child
        /// element.
        /// </summary>
        [System.Xml.Serialization.XmlText()]
        public string Label;
    }
}
