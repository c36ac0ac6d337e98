/*
 * Declares an empty internal state class with only a parameterless constructor.
 */
namespace FuzzyDupes
{
    internal class clsProgramState
    {

        public clsProgramState()
        {
        }
    }
}
