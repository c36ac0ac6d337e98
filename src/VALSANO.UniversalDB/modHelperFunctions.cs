namespace VALSANO.UniversalDB
{
    /// <summary>The file and folder checks of VALSANO.Common under the name the import's files use.</summary>
    internal sealed class modHelperFunctions
    {
        public static bool FileExists(string Path)
        {
            return VALSANO.Common.HelperFunctions.FileExists(Path);
        }

        public static bool DirExists(string Path)
        {
            return VALSANO.Common.HelperFunctions.DirExists(Path);
        }
    }
}
