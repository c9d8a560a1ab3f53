using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galmeria.Studio.Core;

namespace Galmeria.Studio.Commands
{
    /// <summary>
    /// The recently opened workspaces, most recent first, kept in RecentProjects.txt of the user's settings folder.
    /// </summary>
    public static class RecentProjectCommand
    {
        private const int MaxCount = 10;

        private static string FileName
        {
            get { return Path.Combine(Directories.directories.LocalUserSettings, "RecentProjects.txt"); }
        }

        public static List<string> GetHistory()
        {
            if (!File.Exists(FileName))
                return new List<string>();
            return File.ReadAllLines(FileName).Where(l => !string.IsNullOrEmpty(l)).ToList();
        }

        /// <summary>Puts the path first; an earlier entry of the same path (case ignored) goes, and the list keeps ten.</summary>
        public static void AddToHistory(string path)
        {
            var history = GetHistory();
            history.RemoveAll(p => string.Equals(p, path, StringComparison.OrdinalIgnoreCase));
            history.Insert(0, path);
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            File.WriteAllLines(FileName, history.Take(MaxCount).ToArray());
        }

        /// <summary>The last opened workspace, or null.</summary>
        public static string GetLastProject()
        {
            return GetHistory().FirstOrDefault();
        }
    }
}
