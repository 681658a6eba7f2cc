// Replacement for the system-wrapper interface library: folder operations behind an interface.
namespace SystemInterface.IO
{
    /// <summary>
    /// The folder operations of System.IO.Directory that the recorder uses.
    /// </summary>
    public interface IDirectory
    {
        /// <summary>
        /// Whether the folder exists.
        /// </summary>
        bool Exists(string path);

        /// <summary>
        /// Deletes the folder, with its contents when recursive is true.
        /// </summary>
        void Delete(string path, bool recursive);

        /// <summary>
        /// Creates the folder and any missing parents.
        /// </summary>
        void CreateDirectory(string path);
    }
}
