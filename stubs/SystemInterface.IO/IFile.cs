// Replacement for the system-wrapper interface library: file operations behind an interface.
namespace SystemInterface.IO
{
    /// <summary>
    /// The file operations of System.IO.File that the recorder uses.
    /// </summary>
    public interface IFile
    {
        /// <summary>
        /// Whether the file exists.
        /// </summary>
        bool Exists(string path);

        /// <summary>
        /// Deletes the file.
        /// </summary>
        void Delete(string path);

        /// <summary>
        /// Moves the file; throws when the destination exists.
        /// </summary>
        void Move(string sourceFileName, string destFileName);
    }
}
