/*
 * Holds static helpers for file system names and paths: checking names and characters against a
 * local blacklist and the platform's invalid-character lists, choosing an unused numbered name,
 * and converting between absolute and relative paths. The path helpers split paths on both
 * separator characters and compare them part by part with case-sensitive string equality.
 * CopyDirectory recurses through a directory tree and lets callers skip entries with predicates.
 * No state is shared beyond the two constant character lists.
 */
namespace Galmeria.Studio.Utils
{
    using System;
    using System.IO;
    using System.Text;

    public class IO
    {
        private const string _invalidFileNameChars = "\\/:?\"|";

        private const string _invalidPathChars = "?|";

        /// <summary>
        /// Проверяет корректность имени.
        /// </summary>
        /// <param name="name">Проверяемое имя.</param>
        /// <returns>Корректно или нет.</returns>
        public static bool IsInvalidFileName(string name)
        {
            // True when any character appears in either the local list or
            // Path.GetInvalidFileNameChars(). A null name throws.
            return name.IndexOfAny(_invalidFileNameChars.ToCharArray()) >= 0 || 
                name.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0;
        }

        /// <summary>
        /// Проверяет корректность имени команд
        /// </summary>
        /// <param name="cmd">Проверяемое имя.</param>
        /// <returns>Корректно или нет.</returns>
        public static bool IsCorrectCommands(char cmd)
        {
            // Returns true only for four fixed control-character codes and false for every other
            // character.
            if ((cmd == '\x01'))
            {
                return true;
            }

            if ((cmd == '\x03'))
            {
                return true;
            }

            if ((cmd == '\x16'))
            {
                return true;
            }

            if ((cmd == '\x18'))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Проверяет корректность имени.
        /// </summary>
        /// <param name="c">Проверяемый символ.</param>
        /// <returns>Корректно или нет.</returns>
        public static bool IsInvalidFileNameChar(char c)
        {
            return _invalidFileNameChars.IndexOf(c) >= 0 || 
                System.Array.IndexOf(System.IO.Path.GetInvalidFileNameChars(), c) >= 0;
        }

        /// <summary>
        /// Проверяет корректность пути.
        /// </summary>
        /// <param name="path">Проверяемый путь.</param>
        /// <returns>Корректно или нет.</returns>
        public static bool IsInvalidPath(string path)
        {
            // Uses the local path list plus Path.GetInvalidPathChars(), so '?' and '|' are
            // rejected whatever the platform list holds.
            return path.IndexOfAny(_invalidPathChars.ToCharArray()) >= 0 || 
                path.IndexOfAny(System.IO.Path.GetInvalidPathChars()) >= 0;
        }

        /// <summary>
        /// Проверяет корректность символа пути.
        /// </summary>
        /// <param name="c">Проверяемый символ.</param>
        /// <returns>Корректно или нет.</returns>
        public static bool IsInvalidPathChar(char c)
        {
            // Uses only the platform list, without the local path characters that IsInvalidPath
            // adds.
            return System.Array.IndexOf(System.IO.Path.GetInvalidPathChars(), c) >= 0;
        }

        /// <summary>
        /// Сообщение при не корректном имени.
        /// </summary>
        public static string InvalidFileNameErrorMessage 
        {
            get { return Galmeria.Studio.Properties.Resources.InvalidFileNameErrorMessage; }
        }

        /// <summary>
        /// Tries prefix1, prefix2 and so on, and returns the first name whose target does not
        /// exist, always without the extension. A null extension tests for directories. An empty
        /// extension tests for a file with no dot. For prefix "New" with extension "txt", when
        /// New1.txt exists, it returns "New2".
        /// </summary>
        public static string GetNewFileName(string directory, string prefix, string extension)
        {
            int i = 0;
            while (++i < int.MaxValue)
            {
                StringBuilder sb = new StringBuilder(prefix);
                sb.Append(i);
                string name = sb.ToString();

                if (extension == null)
                {
                    string path = Path.Combine(directory, name);
                    if (!Directory.Exists(path))
                    {
                        return name;
                    }
                }
                else
                {
                    if (extension.Length > 0)
                    {
                        sb.Append('.');
                        sb.Append(extension);
                    }
                    string fileName = sb.ToString();
                    string filePath = Path.Combine(directory, fileName);
                    if (!File.Exists(filePath))
                    {
                        return name;
                    }
                }
            }

            // Reached only when the counter reaches int.MaxValue without finding a free name.
            throw new IOException("too many files");
        }

        /// <summary>
        /// Builds path2 relative to the directory of path1. For "C:\a\b\f.txt" and "C:\a\c\g.txt"
        /// the shared parts are "C:" and "a", one ".." is added for "b", and then "c" and "g.txt"
        /// follow, which gives "..\c\g.txt".
        /// </summary>
        public static string GetRelatedPath(string path1, string path2)
        {
            char[] splitChars = new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };

            try
            {
                string dirPath = Path.GetDirectoryName(path1);
                string[] parts = dirPath.Split(splitChars);
                string[] fileParts = path2.Split(splitChars);

                if (parts.Length <= 0 || fileParts.Length <= 0)
                {
                    return path2;
                }
                
                // A different first part, such as another drive, cannot be expressed relatively,
                // so path2 is returned unchanged.
                if (parts[0] != fileParts[0])
                {
                    return path2;
                }

                int k = 0;
                string relatedPath = "";

                // This is safe to enter because the first parts were just found to be equal. k
                // stops at the first differing index or at the end of the shorter array.
                while (parts[k] == fileParts[k])
                {
                    k++;
                    if (k == parts.Length || k == fileParts.Length)
                    {
                        break;
                    }
                }
                for (int i = k; i < parts.Length; i++)
                {
                    relatedPath = Path.Combine(relatedPath, "..");
                }
                for (int i = k; i < fileParts.Length; i++)
                {
                    relatedPath = Path.Combine(relatedPath, fileParts[i]);
                }

                return relatedPath;
            }
            catch (Exception)
            {
            }

            // Reached only when an exception was caught, and then the first argument is returned.
            return path1;
        }

        /// <summary>
        /// Reverses GetRelatedPath. For "C:\a\b\f.txt" and "..\c\g.txt", one ".." drops "b", then
        /// "C:\a\" and "c\g.txt" are joined into "C:\a\c\g.txt". A rooted path2 is returned as is.
        /// </summary>
        public static string GetFullPath(string path1, string path2)
        {
            if (Path.IsPathRooted(path2))
            {
                return path2;
            }

            char[] splitChars = new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };

            string dirPath = Path.GetDirectoryName(path1);
            string[] parts = dirPath.Split(splitChars);
            string[] fileParts = path2.Split(splitChars);

            if (parts.Length <= 0)
            {
                return path2;
            }

            if (fileParts.Length <= 0)
            {
                return path1;
            }


            StringBuilder sb = new StringBuilder();
            int i = parts.Length - 1;
            int k = 0;
            while (fileParts[k] == "..")
            {
                i--;
                k++;
                if (i < 0)
                {
                    // Null means the ".." parts climb above the first part of path1's directory.
                    return null;
                }
                if (k == fileParts.Length)
                {
                    break;
                }
            }

            for (int j = 0; j <= i; j++)
            {
                sb.Append(parts[j]);
                sb.Append(Path.DirectorySeparatorChar);
            }
            for (int j = k; j < fileParts.Length; j++)
            {
                sb.Append(fileParts[j]);
                // No separator follows the last part. If path2 holds only "..", the result ends
                // with the separator from the directory loop.
                if (j < fileParts.Length - 1)
                {
                    sb.Append(Path.DirectorySeparatorChar);
                }
            }


            return sb.ToString();
        }

        // Copies all files and sub directories of a source directory to a destination directory
        public static void CopyDirectory(string src, string dest, Predicate<string> dirFilter, Predicate<string> fileFilter)
        {
            // GetUnicodePath returns its argument unchanged, so these assignments leave the paths
            // as they are.
            src = GetUnicodePath(src);
            dest = GetUnicodePath(dest);

            // Create destination directory if it doesn't exist
            if (!Directory.Exists(dest))
            {
                Directory.CreateDirectory(dest);
            }

            // Copy all files
            foreach (string file in Directory.GetFiles(src))
            {
                string srcPath = GetUnicodePath(file);
                // A filter returning true skips the entry. A null filter copies everything.
                if (fileFilter != null && fileFilter(srcPath))
                {
                    continue;
                }
                string fileName = Path.GetFileName(srcPath);
                // File.Copy is called without overwrite, so a file that already exists at the
                // destination throws and stops the copy.
                File.Copy(srcPath, Path.Combine(dest, fileName));
            }

            // Copy sub directories
            foreach (string sub in Directory.GetDirectories(src))
            {
                string srcPath = GetUnicodePath(sub);
                if (dirFilter != null && dirFilter(srcPath))
                {
                    continue;
                }
                string dirName = Path.GetFileName(srcPath);
                // Recursion copies subdirectories depth-first, and the same filters are applied at
                // every level.
                CopyDirectory(srcPath, Path.Combine(dest, dirName), dirFilter, fileFilter);
            }
        }

        public static string GetUnicodePath(string path)
        {
            return path;
        }

    }
}
