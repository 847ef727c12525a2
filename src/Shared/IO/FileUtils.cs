/*
 * Reads and writes app files by searching several locations in turn: a main-bundle resource, a
 * file under Application.RootPath, then the name taken as a path. The three read methods catch
 * every exception and return an empty array or list instead of throwing. They close their streams
 * in finally blocks that swallow close errors. Writers always target RootPath, overwrite any
 * existing file, and report success as a bool.
 */
using System.IO;
using System.Collections.Generic;
using System.Text;
using Foundation;

namespace Shared.IO
{
	public static class FileUtils
	{
		/// <summary>
		/// 获取应用程序的图片
		/// </summary>
		/// <param name="fileName">图片名称</param>
		/// <returns></returns>
		public static byte[] ReadImage1(string fileName)
		{
			// The unprefixed name is kept for the RootPath check only; for "logo.png" the search
			// is bundle Phone/logo.png, then RootPath/logo.png, then Phone/logo.png relative to
			// the working directory.
			string temp = fileName;
			fileName = $@"Phone/{fileName}";
			FileStream fileStream = null;
			try
			{
				// PathForResource returns null when the bundle has no such resource, which lets
				// the search fall through to the file system.
				string path = NSBundle.MainBundle.PathForResource(fileName,null);
				if (path != null)
				{
					fileStream = new FileStream(path,FileMode.Open,FileAccess.Read);
				}
				else if (File.Exists(Path.Combine(Application.RootPath, temp)))
				{
					fileStream = new FileStream(Path.Combine(Application.RootPath, temp), FileMode.Open, FileAccess.Read);
				}
				else if (File.Exists(fileName))
				{
					fileStream = new FileStream(fileName,FileMode.Open,FileAccess.Read);
				}
				else
				{
					// A file missing from every location yields an empty array, not null, so
					// callers can test Length.
					return new byte[] {  };
				}
				// The buffer is sized from the stream length, so the whole file is held in memory
				// at once.
				var bytes = new byte[fileStream.Length];
				fileStream.Read(bytes,0,bytes.Length);
				return bytes;

			}
			catch
			{
				return new byte[]{};
			}
			finally
			{
				// Closing is guarded separately so an error while closing cannot replace the
				// result already returned.
				try
				{
					if (fileStream != null)
					{
						fileStream.Close();
					}
				}
				catch
				{
				}
			}
		}
		/// <summary>
		/// Returns an empty string, never null, for null input or when no candidate exists.
		/// </summary>
		public static string GetImageFilePath(string fileName)
		{
			if (fileName == null) return "";
			if (File.Exists(fileName)) return fileName;
			if (File.Exists(Path.Combine(Application.RootPath, fileName))) return Path.Combine(Application.RootPath, fileName);
			string path;
			// With Skin "Dark" and name "a.png", the candidates become RootPath/Dark/a.png and
			// then the bundle resource Dark/a.png; a null Skin uses the Phone folder instead.
			if (Application.Skin == null)
			{
				path = string.Format("Phone/{0}", fileName);
			}
			else
			{
				path = string.Format("{0}/{1}", Application.Skin, fileName);
			}
			if (File.Exists(Path.Combine(Application.RootPath, path))) return Path.Combine(Application.RootPath, path);
			string resourcePath = NSBundle.MainBundle.PathForResource(path, null);
			if (resourcePath != null) return resourcePath;

			return "";
		}
		public static List<string> ReadStringList(string fileName, Encoding encoding)
		{
			List<string> list = new List<string>();
			StreamReader streamReader = null;
			try
			{
				// Uses the same search order as ReadFile, with no Phone/ prefix; on failure the
				// catch returns the lines read so far, which may be none.
				string path = NSBundle.MainBundle.PathForResource(fileName, null);
                if (path != null)
                {
                    streamReader = new StreamReader(path, encoding);
                }
                else if (File.Exists(Path.Combine(RootPath, fileName)))
                {
                    streamReader = new StreamReader(Path.Combine(RootPath, fileName), encoding);
                }
                else if (File.Exists(fileName))
                {
                    streamReader = new StreamReader(fileName, encoding);
                }
                else
                {
                    return list;
                }
                string line;

				// ReadLine strips line terminators and returns null at end of stream, which ends
				// the loop.
				while ((line = streamReader.ReadLine()) != null)
				{
					list.Add(line);

				}
				return list;
			}
			catch
			{
				return list;
			}
			finally
			{
				try
				{
					if (streamReader != null)
					{
						streamReader.Close();
					}
				}
				catch
				{
				}
			}
		}
		/// <summary>
		/// 读出沙盒或资源内文件
		/// </summary>
		/// <returns>The file.</returns>
		/// <param name="fileName">File name.</param>
		public static byte[] ReadFile(string fileName)
		{
			FileStream fileStream = null;
			try
			{
				// Unlike ReadImage1, no prefix is added: the bundle is searched for the name
				// exactly as passed.
				string path = NSBundle.MainBundle.PathForResource(fileName, null);
				if (path != null)
				{
					fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
				}
				else if (File.Exists(Path.Combine(RootPath, fileName)))
				{
					fileStream = new FileStream(Path.Combine(RootPath, fileName), FileMode.Open, FileAccess.Read);
				}
				else if (File.Exists(fileName))
				{
					fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				}
				else
				{
					return new byte[] { };
				}
				var bytes = new byte[fileStream.Length];
				fileStream.Read(bytes, 0, bytes.Length);
				return bytes;
			}
			catch
			{
				return new byte[] {  };
			}
			finally
			{
				try
				{
					if (fileStream != null)
					{
						fileStream.Close();
					}
				}
				catch
				{
				}
			}
		}
		/// <summary>
		/// 删除文件
		/// </summary>
		/// <param name="path"></param>
		public static void DeleteFile(string path)
		{
			// File.Delete does not throw for a file that is absent, but other errors, such as a
			// missing directory, reach the caller, unlike the read methods.
			File.Delete(path);
		}
		/// <summary>
		/// 从资源中取得流
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static Stream GetStreamFromResource(string path)
		{
			// The path is opened directly with no bundle or RootPath lookup, and the caller owns
			// the returned stream and must dispose it.
			return new FileStream(path, FileMode.Open, FileAccess.Read);
		}
		/// <summary>
		/// 文件的根路径
		/// </summary>
		public static readonly string RootPath = Application.RootPath;
		/// <summary>
		/// 把一个输入流转换为本地文件
		/// </summary>
		/// <param name="fileName">本地文件名称</param>
		/// <param name="inputStream">输入流</param>
		/// <returns></returns>
		/// 
		public static bool WriteFileByInputStream(string fileName, Stream inputStream)
		{
			// A null or blank name fails without touching the disk; " a.txt " is trimmed, so it
			// writes RootPath/a.txt.
			if (fileName == null || (fileName = fileName.Trim()) == "") return false;
			FileStream fileStream = null;
			try
			{
				// FileMode.Create truncates any existing file, so a failure mid-copy leaves only
				// the bytes already written.
				fileStream = new FileStream(Path.Combine(RootPath, fileName), FileMode.Create, FileAccess.Write);
				byte[] buffer = new byte[4096];
				int len = 0;
				// Read returns 0 only at end of input; if every read fills the buffer, a
				// 10000-byte stream is written as 4096, 4096 and 1808 bytes.
				while ((len = inputStream.Read(buffer, 0, buffer.Length)) != 0)
				{
					fileStream.Write(buffer, 0, len);
					fileStream.Flush();
				}
				// The input stream is left open, so the caller keeps ownership of it.
				return true;
			}
			catch
			{
				return false;
			}
			finally
			{
				try
				{
					if (fileStream != null)
					{
						fileStream.Close();
					}
				}
				catch
				{
				}

			}
		}
		/// <summary>
		/// 将字节流写入到文件
		/// </summary>
		/// <param name="fileName">文件名</param>
		/// <param name="bytes">写入的字节流</param>
		public static bool WriteFileByBytes(string fileName, byte[] bytes)
		{
			if (fileName == null || (fileName = fileName.Trim()) == "") return false;
			FileStream fileStream = null;
			try
			{
				fileStream = new FileStream(Path.Combine(RootPath, fileName), FileMode.Create, FileAccess.Write);
				// A null bytes array throws inside the try and so yields false.
				fileStream.Write(bytes, 0, bytes.Length);
				fileStream.Flush();
				return true;
			}
			catch
			{
				return false;
			}
			finally
			{
				try
				{
					if (fileStream != null)
					{
						fileStream.Close();
					}
				}
				catch
				{
				}
			}
		}
	}
}
