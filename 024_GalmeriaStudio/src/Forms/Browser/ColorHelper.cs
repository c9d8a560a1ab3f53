/*
 * Static colour helpers: one derives a lighter tab background from a base colour, and the other
 * blends two colours by an alpha weight.
 */
namespace Galmeria.Studio.Forms.Browser
{
	using System.Drawing;

	public class ColorHelper
	{
		#region Static

		public static Color TabBackgroundFromBaseColor(Color backColor)
		{
			Color colorTo;

			// Two exact base colours map to fixed tints, and any other colour falls through to the
			// general lightening rule.
			if (backColor.R == 212
				&& backColor.G == 208
				&& backColor.B == 200)
			{
				colorTo = Color.FromArgb(247, 243, 233);
			}
			else if (backColor.R == 236
				&& backColor.G == 233
				&& backColor.B == 216)
			{
				colorTo = Color.FromArgb(255, 251, 233);
			}
			else
			{
				// Each channel moves halfway toward white using integer division, e.g. R=100 gives
				// 255 - 155/2 = 255 - 77 = 178.
				int red		= 255 - ((255 - backColor.R) / 2);
				int green	= 255 - ((255 - backColor.G) / 2);
				int blue	= 255 - ((255 - backColor.B) / 2); 

				colorTo = Color.FromArgb(red, green, blue);
			}

			return colorTo;
		}

		
		public static Color CalculateColor(Color front, Color back, int alpha)
		{
			// solid colors
			Color frontColor = Color.FromArgb(255, front);
			Color backColor  = Color.FromArgb(255, back);

			float frontRed   = frontColor.R;
			float frontGreen = frontColor.G;
			float frontBlue  = frontColor.B;
			float backRed    = backColor.R;
			float backGreen  = backColor.G;
			float backBlue   = backColor.B;

			// This is a linear blend in which alpha 255 yields front and 0 yields back, e.g. front
			// 255, back 0 and alpha 128 give 128. The input colours' own alphas were discarded
			// above.
			float fRed	   = frontRed * alpha / 255f + backRed * ((255 - alpha) / 255f);
			float fGreen	 = frontGreen * alpha / 255f + backGreen * ((255 - alpha) / 255f);
			float fBlue	 = frontBlue * alpha / 255f + backBlue * ((255 - alpha) / 255f);

			// The byte casts truncate, so 127.9 becomes 127.
			byte newRed		= (byte)(fRed);
			byte newGreen	 = (byte)(fGreen);
			byte newBlue	 = (byte)(fBlue);

			return Color.FromArgb(255, newRed, newGreen, newBlue);
		}

		#endregion Static
	}
}
