/*
 * Declares the anti-aliasing choices as an enum, each member's integer value following its
 * position from Off at zero.
 */
using System.Xml.Serialization;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;

namespace WrapperNS
{
	enum AntiAliasingType
	{
		Off,
		MLAA,
		MLAAMSAA4,
		MLAAMSAA8,
		SSAA1x2,
		SSAA2x1,
		SSAA2x2,
		SSAA2x3,
		SSAA3x2,
		SSAA3x3,
		SSAA2x4,
		SSAA4x2,
	}
}
