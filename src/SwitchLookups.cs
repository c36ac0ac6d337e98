/*
 * Two static string-to-int maps shared within the assembly; each stays null until something
 * assigns it.
 */
using System.Collections.Generic;

internal class SwitchLookups
{
    // Fields
    internal static Dictionary<string, int> FirstMap;
    internal static Dictionary<string, int> SecondMap;
}
