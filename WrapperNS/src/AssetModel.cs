using System.Collections;
using System.Collections.Generic;

namespace WrapperNS
{
	/// <summary>
	/// Every asset path, relative to the game folder, with the names of the packages that hold it.
	/// </summary>
	public class AssetModel
	{
		public Dictionary<string, ArrayList> Assets { get; private set; }

		public AssetModel()
		{
			Assets = new Dictionary<string, ArrayList>();
		}
	}
}
