/*
 * Describes a package of asset files and stores it as a line-based record under PackageInfo. A
 * salted MD5 over its name, author, protection and asset paths guards the record: loadPI
 * recomputes the hash and forces eProtected whenever the stored hash is missing or differs. Assets
 * is used as a set, and every value is null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace WrapperNS
{
	public enum eProtection { eInvalid, eUnprotected, eProtected };

	public class Package
	{
		public const string INFO_FOLDER = @"PackageInfo";
		public const string INFO_EXT = @".pi";

		public string Name { get; set; }
		public string Author { get; set; }
		public DateTime Created { get; set; }
		public eProtection Protection { get; set; }
		public Dictionary<string, HashSetNull> Assets { get; set; }
		public Dictionary<string, HashSetNull> MissingAssets { get; set; }

		public byte[] MD5 { get; set; }

		public string Filename
		{
			get { return Path.Combine(INFO_FOLDER, Name+INFO_EXT); }
		}

		public static string[] sProtectionStr = { "Invalid", "Unprotected", "Protected" };

		public Package()
		{
			Assets = new Dictionary<string, HashSetNull>();
			if (sRootOffset == -1)
			{
				sRootOffset = Directory.GetCurrentDirectory().Length + 1;
			}
		}

		public const string SALT = "SALT_PLACEHOLDER";

		/// <summary>
		/// The hash covers Protection and the asset keys in enumeration order but not Created or
		/// MissingAssets, so editing the protection line of a record breaks the match.
		/// </summary>
		public byte[] calcMD5(String salt)
		{
			StringBuilder sb = new StringBuilder(salt, 200000);
			sb.Append(Name);
			sb.Append(Author);
			sb.Append(Protection.ToString());
			foreach (string filename in Assets.Keys)
			{
				sb.Append(filename);
			}

			UTF8Encoding encoding = new UTF8Encoding();
			Byte[] encodedBytes = encoding.GetBytes(sb.ToString());
			MD5 md5 = new MD5CryptoServiceProvider();
			return md5.ComputeHash(encodedBytes);
		}

		/// <summary>
		/// The record lines are the asset count, the author, the protection name (such as
		/// eUnprotected, as savePI writes it), that many asset paths, and an optional hex hash. It
		/// is read relative to the current directory, and a parse error propagates after the reader
		/// is closed.
		/// </summary>
		public static Package loadPI(string packageName)
		{
			Package p = new Package();
			string filename = Path.Combine(INFO_FOLDER,packageName + Package.INFO_EXT);
			FileInfo fi = new FileInfo(filename);
			TextReader s = fi.OpenText();

			p.Name = packageName;
			p.Created = fi.CreationTime;

			try
			{
				int numAssets = int.Parse(s.ReadLine());
				p.Author = s.ReadLine();
				p.Protection = (eProtection)Enum.Parse(typeof(eProtection), s.ReadLine());

				for (int i = 0; i < numAssets; ++i)
				{
					p.Assets[s.ReadLine()] = null;
				}
				// A record saved without a hash has no last line, and loads as Protected below.
				string md5 = s.ReadLine();
				p.MD5 = md5 == null ? null : ToByteArray(md5);
			}
			finally
			{
				s.Close();
			}

			byte[] calcMD5 = p.calcMD5(SALT);

			if (p.MD5 != null && calcMD5 != null && p.MD5.Length == calcMD5.Length)
			{
				for (int i = 0; i < calcMD5.Length;++i )
				{
					if(p.MD5[i] != calcMD5[i])
					{
						p.Protection = eProtection.eProtected;
						break;
					}
				}
			}
			else
			{
				p.Protection = eProtection.eProtected;
			}
			return p;
		}

		/// <summary>
		/// Writes under Wrapper.sDeployment and truncates any existing record; the 16 hash bytes
		/// become 32 lowercase hex characters.
		/// </summary>
		public void savePI()
		{
			FileInfo newFile = new FileInfo(Path.Combine(Wrapper.sDeployment.FullName,Filename));

			TextWriter s = new StreamWriter(newFile.Open(FileMode.Create, FileAccess.Write));
			s.WriteLine(Assets.Count);
			s.WriteLine(Author);
			s.WriteLine(Protection);
			foreach (string filename in Assets.Keys)
			{
				s.WriteLine(filename);
			}
			if (MD5 != null)
			{
				foreach (byte b in MD5)
				{
					s.Write(b.ToString("x2"));
				}
				s.WriteLine();
			}
			s.Close();
		}

		/// <summary>
		/// Each pair of characters becomes one byte, so "0aff" gives {0x0A, 0xFF}; an odd length
		/// makes the final Substring throw.
		/// </summary>
		public static byte[] ToByteArray(String HexString)
		{
			int NumberChars = HexString.Length;
			byte[] bytes = new byte[NumberChars / 2];
			for (int i = 0; i < NumberChars; i += 2)
			{
				bytes[i / 2] = Convert.ToByte(HexString.Substring(i, 2), 16);
			}
			return bytes;
		}

		/// <summary>
		/// Stays -1 until the first Package is built, then skips the current directory and its
		/// separator, so with C:\Game the path C:\Game\Assets\x.bin becomes Assets\x.bin.
		/// </summary>
		public static int sRootOffset = -1;

		/// <summary>
		/// Recurses into subdirectories before files and skips extensions, including the dot, that
		/// are keys of Wrapper.sForbiddenExtensions.
		/// </summary>
		private Dictionary<string, HashSetNull> ScanAssetFiles(DirectoryInfo di)
		{
			Dictionary<string, HashSetNull> assets = new Dictionary<string, HashSetNull>();
			foreach (DirectoryInfo d in di.GetDirectories())
			{
				foreach (string s in ScanAssetFiles(d).Keys)
				{
					assets[s] = null;
				}
			}
			foreach (FileInfo fi in di.GetFiles())
			{
				if (!Wrapper.sForbiddenExtensions.ContainsKey(fi.Extension))
				{
					string s = fi.FullName.Substring(sRootOffset);
					assets[s] = null;
				}
			}
			return assets;
		}
	}
}
