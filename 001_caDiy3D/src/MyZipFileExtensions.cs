/*
 * Extends ZipArchive with extraction into a folder. Any entry whose resolved path falls outside
 * that folder is skipped. Directory entries (those with an empty Name) become folders. File
 * entries are written and replace existing files, or leave existing files untouched when overwrite
 * is false.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace caDiy3D
{
	public static class MyZipFileExtensions
	{
		public static bool IsDirectory(this ZipArchiveEntry entry)
		{
			return String.IsNullOrEmpty(entry.Name);
		}

		public static void ExtractToDirectory(
			this ZipArchive source, string destinationDirectoryName, bool overwrite = true)
		{
			string destinationFullPath = Path.GetFullPath(destinationDirectoryName);
			// The trailing separator keeps a sibling folder such as C:\out2 from passing the
			// prefix test meant for C:\out.
			if (!destinationFullPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
				destinationFullPath += Path.DirectorySeparatorChar;

			foreach (var entry in source.Entries)
			{
				//NOTE: This only prevents the ZipSlip vulnerability. Other types of malicious input exist. 
				string path = Path.GetFullPath(Path.Combine(destinationDirectoryName, entry.FullName));
				if (!path.StartsWith(destinationFullPath, StringComparison.OrdinalIgnoreCase))
					continue;

				if (entry.IsDirectory())
				{
					// We aren't copying/dumping directory entries.
					if (!Directory.Exists(path))
						Directory.CreateDirectory(path);
					continue;
				}

				Directory.CreateDirectory(Path.GetDirectoryName(path));

				if (overwrite)
				{
					entry.ExtractToFile(path, overwrite: true);
				}
				else
				{
					if (!File.Exists(path))
						entry.ExtractToFile(path, overwrite: true);
				}
			}
		}
	}
}
