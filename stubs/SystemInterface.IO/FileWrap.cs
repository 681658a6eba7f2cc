// Replacement for the system-wrapper interface library: IFile over System.IO.File.
using System.IO;

namespace SystemInterface.IO
{
    /// <summary>
    /// Hands IFile calls on to System.IO.File.
    /// </summary>
    public class FileWrap : IFile
    {
        /// <summary>
        /// Whether the file exists.
        /// </summary>
        public bool Exists(string path)
        {
            return File.Exists(path);
        }

        /// <summary>
        /// Deletes the file.
        /// </summary>
        public void Delete(string path)
        {
            File.Delete(path);
        }

        /// <summary>
        /// Moves the file; throws when the destination exists.
        /// </summary>
        public void Move(string sourceFileName, string destFileName)
        {
            File.Move(sourceFileName, destFileName);
        }
    }
}
