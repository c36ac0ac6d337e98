/*
 * Names the states a program can be in, as one enum whose members take the values 0 through 16 in
 * declaration order.
 */
namespace FuzzyDupes
{
    public enum ProgramStates
    {
        /// <summary>
        /// Being the zero value, this is what any unassigned field of this enum type holds.
        /// </summary>
        Uninitialized,
        DatabaseOpen,
        DupeSearchDupes,
        DupeSearchAll,
        DeleteList,
        CleanList,
        MatchAll,
        MatchPositive,
        MatchNegative,
        MergeAll,
        MergeClean,
        MergeDupes,
        MergeImport,
        AfterDeleteMemory,
        AfterDeletePhysical,
        MatchNegativeAfterMerge,
        MatchPositiveAfterMerge
    }
}
