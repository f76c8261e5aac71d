/*
 * Static helpers over System.IO for the site's files: existence checks, reading and writing text,
 * random upload names, extension checks, and deleting, listing and recursively copying folders.
 * RandomFileName keeps the extension that GetExtension finds. ExtensionValid compares such an
 * extension against a "|"-separated list, ignoring case.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace PelleTro.ERP.WebsiteData
{
	/// <summary>
	/// 文件和文件夹操作
	/// </summary>
	public static class FSO
	{
		/// <summary>
		/// 文件是否存在
		/// </summary>
		public static bool FileValid(string path)
		{
			return File.Exists(path);
		}

		/// <summary>
		/// 上传文件的根目录(应用程序相对路径，以"/"结尾)
		/// </summary>
		public static string GetUploadPath()
		{
			return "~/upload/";
		}

		/// <summary>
		/// 保留原扩展名的随机文件名
		/// </summary>
		public static string RandomFileName(string fileName)
		{
			// A GUID in "N" format (32 hex digits, no dashes) followed by the lower-case
			// extension, so "Photo.JPG" gives 32 digits and then ".jpg".
			return Guid.NewGuid().ToString("N") + GetExtension(fileName);
		}

		/// <summary>
		/// 文件所在的目录不存在就创建
		/// </summary>
		public static void PathExists(string filePath)
		{
			// CreateDirectory does nothing when the folder already exists.
			Directory.CreateDirectory(Path.GetDirectoryName(filePath));
		}

		/// <summary>
		/// 小写的扩展名，含"."；没有扩展名时为空
		/// </summary>
		public static string GetExtension(string fileName)
		{
			int dot = fileName.LastIndexOf('.');
			// Only the text from the last dot counts, wherever that dot is: "a.tar.gz" gives
			// ".gz", and "v1.2/readme" gives ".2/readme".
			return dot < 0 ? "" : fileName.Substring(dot).ToLowerInvariant();
		}

		/// <summary>
		/// 扩展名是否在以"|"分隔的列表中
		/// </summary>
		public static bool ExtensionValid(string extension, string validExtensions)
		{
			// Both sides are lower-cased, so ".JPG" matches ".jpg|.png". The list entries must
			// include the dot to match what GetExtension returns.
			return Array.IndexOf(validExtensions.ToLowerInvariant().Split('|'), extension.ToLowerInvariant()) >= 0;
		}

		/// <summary>
		/// 读出文本文件的全部内容；文件不存在时为空
		/// </summary>
		public static string ReadFile(string path)
		{
			return File.Exists(path) ? File.ReadAllText(path) : "";
		}

		/// <summary>
		/// 写入(覆盖)文本文件
		/// </summary>
		public static void WriteFile(string path, string content)
		{
			// Encoding.UTF8 makes File.WriteAllText write a byte-order mark at the start of the
			// file.
			File.WriteAllText(path, content, Encoding.UTF8);
		}

		/// <summary>
		/// 删除文件夹及其全部内容
		/// </summary>
		public static void Del(string path)
		{
			if (Directory.Exists(path))
			{
				Directory.Delete(path, true);
			}
		}

		/// <summary>
		/// 子文件夹列表：文件夹名 → 文件夹名
		/// </summary>
		public static SortedList FolderLsit(string path)
		{
			SortedList folders = new SortedList();
			foreach (string folder in Directory.GetDirectories(path))
			{
				string name = Path.GetFileName(folder);
				// The SortedList keeps the folders sorted by name.
				folders.Add(name, name);
			}
			return folders;
		}

		/// <summary>
		/// 把源文件夹的全部内容复制到目标文件夹(覆盖同名文件)
		/// </summary>
		public static void Copy(string sourcePath, string targetPath)
		{
			Directory.CreateDirectory(targetPath);
			foreach (string file in Directory.GetFiles(sourcePath))
			{
				File.Copy(file, Path.Combine(targetPath, Path.GetFileName(file)), true);
			}
			foreach (string folder in Directory.GetDirectories(sourcePath))
			{
				// The recursion copies each subfolder into a folder of the same name under the
				// target, which the recursive call creates first.
				Copy(folder, Path.Combine(targetPath, Path.GetFileName(folder)));
			}
		}
	}
}
