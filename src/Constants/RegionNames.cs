/*
 * Key under which Program.Load stores the drawing region's control in the region manager's
 * dictionary.
 */
namespace IXVANOR.Cam.GenericCamUI.Constants
{
	public static class RegionNames
	{
		public const string DrawingRegion = "DrawingRegion";
	}
}
