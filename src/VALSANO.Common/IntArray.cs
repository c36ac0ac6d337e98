using System.Collections.Generic;

namespace VALSANO.Common
{
    /// <summary>A growable list of ints (row positions).</summary>
    public class IntArray : List<int>
    {
        public IntArray(int Capacity) : base(Capacity)
        {
        }
    }
}
