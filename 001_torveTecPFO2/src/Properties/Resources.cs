using System.Drawing;

namespace torveTec.PFO2.Properties
{
	/// <summary>
	/// The program's images. No image files ship with PFO2, so each is a blank placeholder of the
	/// size its control shows.
	/// </summary>
	internal static class Resources
	{
		internal static Image Logo { get { return new Bitmap(48, 48); } }
		internal static Image CatMgrL { get { return new Bitmap(16, 16); } }
		internal static Image CatMgrR { get { return new Bitmap(16, 16); } }
		internal static Image CatMgrDn { get { return new Bitmap(16, 16); } }
		internal static Image CatMgrUp { get { return new Bitmap(16, 16); } }
	}
}
