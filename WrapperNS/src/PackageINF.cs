using System.IO;

namespace WrapperNS
{
	/// <summary>
	/// The uninstall information (.inf) that a legacy add-on installer leaves in
	/// PackageUninstallInfo of the folder it installed into.
	/// </summary>
	public class PackageINF
	{
		private readonly string mInstallFolder;
		private string[] mLines;

		public PackageINF(string installFolder)
		{
			mInstallFolder = installFolder;
		}

		/// <summary>
		/// Reads the .inf; false when it cannot be read.
		/// </summary>
		public bool load(FileInfo inf)
		{
			try
			{
				mLines = File.ReadAllLines(Path.Combine(mInstallFolder, "PackageUninstallInfo", inf.Name));
				return true;
			}
			catch (IOException)
			{
				return false;
			}
		}
	}
}
