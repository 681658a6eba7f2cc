// Replacement for the system-wrapper interface library: IDirectory over System.IO.Directory.
using System.IO;

namespace SystemInterface.IO
{
    /// <summary>
    /// Hands IDirectory calls on to System.IO.Directory.
    /// </summary>
    public class DirectoryWrap : IDirectory
    {
        /// <summary>
        /// Whether the folder exists.
        /// </summary>
        public bool Exists(string path)
        {
            return Directory.Exists(path);
        }

        /// <summary>
        /// Deletes the folder, with its contents when recursive is true.
        /// </summary>
        public void Delete(string path, bool recursive)
        {
            Directory.Delete(path, recursive);
        }

        /// <summary>
        /// Creates the folder and any missing parents.
        /// </summary>
        public void CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }
    }
}
