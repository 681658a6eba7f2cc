// Replacement for the shared WPF helper library: picking file and folder names that are not taken yet.
namespace WPFSharedFiles
{
    /// <summary>
    /// Returns a path that no file or folder uses yet.
    /// </summary>
    public interface IUniqueNameCreator
    {
        /// <summary>
        /// The path itself when free, else the first free "name (n).ext".
        /// </summary>
        string GetUniqueFileName(string path);

        /// <summary>
        /// The path itself when free, else the first free numbered variant made with numberFormat
        /// ({0} the path, {1} the number; null for "{0} ({1})").
        /// </summary>
        string GetUniqueDirectory(string path, string numberFormat);
    }
}
