// Replacement for the shared WPF helper library: picking file and folder names that are not taken yet.
using System;
using System.Globalization;
using System.IO;

namespace WPFSharedFiles
{
    /// <summary>
    /// Finds free names by checking the file system, numbering from 2.
    /// </summary>
    public class UniqueNameCreator : IUniqueNameCreator
    {
        private const string DefaultNumberFormat = "{0} ({1})";

        public string GetUniqueFileName(string path)
        {
            var folder = Path.GetDirectoryName(path) ?? string.Empty;
            var name = Path.GetFileNameWithoutExtension(path);
            var extension = Path.GetExtension(path);
            return FirstFree(path, n => Path.Combine(folder, Format(DefaultNumberFormat, name, n) + extension));
        }

        public string GetUniqueDirectory(string path, string numberFormat)
        {
            var trimmed = Path.TrimEndingDirectorySeparator(path);
            return FirstFree(path, n => Format(numberFormat ?? DefaultNumberFormat, trimmed, n));
        }

        private static string Format(string format, string name, int number)
        {
            return string.Format(CultureInfo.InvariantCulture, format, name, number);
        }

        private static string FirstFree(string path, Func<int, string> numberedVariant)
        {
            var candidate = path;
            for (var number = 2; File.Exists(candidate) || Directory.Exists(candidate); number++)
            {
                candidate = numberedVariant(number);
            }

            return candidate;
        }
    }
}
