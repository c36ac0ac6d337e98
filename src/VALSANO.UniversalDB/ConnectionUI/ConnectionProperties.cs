/*
 * Declares delegate types whose signatures match the overridable members of
 * System.ComponentModel.PropertyDescriptor, so a descriptor's get, set, reset and serialization
 * checks can each be passed as a separate callback.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;

namespace VALSANO.UniversalDB.ConnectionUI
{
    internal delegate bool CanResetValueHandler(object component);
    /// <summary>
    /// The filter array narrows which child properties come back, as in
    /// PropertyDescriptor.GetChildProperties.
    /// </summary>
    internal delegate System.ComponentModel.PropertyDescriptorCollection GetChildPropertiesHandler(object instance, Attribute[] filter);
    internal delegate object GetValueHandler(object component);
    internal delegate void ResetValueHandler(object component);
    internal delegate void SetValueHandler(object component, object value);
    internal delegate bool ShouldSerializeValueHandler(object component);
}
