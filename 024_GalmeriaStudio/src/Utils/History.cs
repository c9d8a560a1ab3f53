/*
 * Keeps most-recent-first string lists, one text file per name under HistoryDir with one entry per
 * line. Add and Remove read the whole file, edit it in memory and rewrite it.
 */
using System.Collections.Generic;
using System.IO;

namespace Galmeria.Studio.Utils
{
	public class History
	{
		public static string HistoryDir = "";

		public static string[] Load(string name)
		{
			string path = GetPath(name);
			if (!File.Exists(path))
				return new string[0];
			return File.ReadAllLines(path);
		}

		public static void Add(string name, string content, int max)
		{
			if (string.IsNullOrEmpty(content))
				return;

			string path = GetPath(name);
			string[] strs = File.Exists(path) ? File.ReadAllLines(path) : new string[0];
			var list = new List<string>(strs);
			// Removing the first occurrence before inserting at the front moves a repeated entry
			// to the top; e.g. [a,b,c] plus b gives [b,a,c], and with max 2 it is trimmed to
			// [b,a].
			list.Remove(content);
			list.Insert(0, content);
			while (list.Count > max)
				list.RemoveAt(max);

			string folder = GetFolder();
			// With an empty HistoryDir the path is relative to the current directory, so no folder
			// is created.
			if (folder.Length > 0 && !Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			}
			File.WriteAllLines(path, list.ToArray());
		}

		public static void Remove(string name, string content)
		{
			if (string.IsNullOrEmpty(content))
				return;

			var list = new List<string>();
			string[] strs = Load(name);
			foreach (var s in strs)
			{
				if (s != content)
					list.Add(s);
			}
			File.WriteAllLines(GetPath(name), list.ToArray());
		}

		private static string GetFolder()
		{
			return HistoryDir;
		}

		private static string GetPath(string name)
		{
			return Path.Combine(GetFolder(), name + ".txt");
		}
	}
}
