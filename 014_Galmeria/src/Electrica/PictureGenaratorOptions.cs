/*
 * Settings for picture generation: base level, mirroring and three draw flags that default to on;
 * the CAD subclass switches cells and dimensions off, leaving install type on.
 */
namespace Galmeria.Electrica
{
	public class PictureGenaratorOptions
	{
		public PictureGenaratorOptions()
		{
			DrawDimensions = true;
			DrawCells = true;
			DrawInstallType = true;
		}

		public double BaseLevel { get; set; }
		
		public bool IsMirrow { get; set; }
		
		public bool DrawCells { get; set; }

		public bool DrawDimensions { get; set; }

		public bool DrawInstallType { get; set; }
	}

	public class CadPictureGenaratorOptions : PictureGenaratorOptions
	{
		public CadPictureGenaratorOptions()
		{
			DrawDimensions = false;
			DrawCells = false;
		}
	}
}
