/*
 * Declares registry root choices, a string callback shape and trial kinds, all as types without
 * behavior.
 */
namespace Welriria
{
    using Microsoft.Win32;
    using System.Runtime.CompilerServices;

    public enum REG_KEY_TYPE
    {
        ktHKEY_CLASSES_ROOT,
        ktHKEY_CURRENT_USER,
        ktHKEY_LOCAL_MACHINE,
        ktHKEY_USERS,
        ktHKEY_PERFORMANCE_DATA,
        ktHKEY_CURRENT_CONFIG,
        ktHKEY_DYN_DATA
    }

    /// <summary>
    /// Passing str by ref lets a handler replace the value the caller then sees.
    /// </summary>
    public delegate void ReadWriteValue(object Sender, ref string str);

    public enum TRIAL_TYPE
    {
        ttEXPIRES_ON_DATE,
        ttEXPIRES_IN_DAYS,
        ttNUMBER_OF_TRIES
    }
}
