/*
 * Holds the colours for docking bars and paints bar captions and backgrounds with GDI+. The
 * constructor sets fixed default colours; UpdateColors replaces the caption and caption-text
 * colours with current Windows system colours while keeping the background colours fixed. The
 * drawing methods read these colours at call time, create a brush, fill the given rectangle and
 * dispose the brush. A shared instance is available through the static defaultManager field.
 */
using System.Drawing;
using System.Drawing.Drawing2D;


namespace Galmeria.Studio.Forms.Docking
{
	internal class DrawManager
	{
		#region Colors
		/// <summary>
		/// Caption colours come in pairs per state: the Gradient colour is the top of the vertical
		/// caption gradient and the plain caption colour is its bottom.
		/// </summary>
		private Color barBackground;
		private Color barBackgroundGradient;
		private Color barCaption;
		private Color barCaptionGradient;
		private Color barCaptionText;
		private Color activeBarCaption;
		private Color activeBarCaptionGradient;
		private Color activeBarCaptionText;

		public Color BarBackground
        {
			get
			{
				return barBackground;
			}
			set
			{
				barBackground = value;
			}
		}

		public Color BarBackgroundGradient
        {
			get
			{
				return barBackgroundGradient;
			}
			set
			{
				barBackgroundGradient = value;
			}
		}

		public Color BarCaption
        {
			get
			{
				return barCaption;
			}
			set
			{
				barCaption = value;
			}
		}

		public Color BarCaptionGradient
        {
			get
			{
				return barCaptionGradient;
			}
			set
			{
				barCaptionGradient = value;
			}
		}

		public Color BarCaptionText
        {
			get
			{
				return barCaptionText;
			}
			set
			{
				barCaptionText = value;
			}
		}

		public Color ActiveBarCaption
        {
			get
			{
				return activeBarCaption;
			}
			set
			{
				activeBarCaption = value;
			}
		}


		public Color ActiveBarCaptionGradient
        {
			get
			{
				return activeBarCaptionGradient;
			}
			set
			{
				activeBarCaptionGradient = value;
			}
		}

		public Color ActiveBarCaptionText
        {
			get
			{
				return activeBarCaptionText;
			}
			set
			{
				activeBarCaptionText = value;
			}
		}
        #endregion

        public DrawManager()
		{
			//default colors 

			BarBackground = Color.FromArgb(158, 190, 255);
			BarBackgroundGradient = Color.FromArgb(158, 190, 255);
			BarCaption = Color.FromArgb(134, 173, 231);
			BarCaptionGradient = Color.FromArgb(227, 237, 255);
			BarCaptionText = Color.FromArgb(0, 0, 0);
			ActiveBarCaption = Color.FromArgb(250, 199, 97);
			ActiveBarCaptionGradient = Color.FromArgb(248, 230, 213);
			ActiveBarCaptionText = Color.FromArgb(0, 0, 0);
        }

		public void UpdateColors()
		{
			BarBackground = Color.FromArgb(158, 190, 255);
			BarBackgroundGradient = Color.FromArgb(158, 190, 255);
			BarCaption = SystemColors.InactiveCaption;
			BarCaptionGradient = SystemColors.GradientInactiveCaption;
			BarCaptionText = SystemColors.InactiveCaptionText;
			ActiveBarCaption = SystemColors.ActiveCaption;
			ActiveBarCaptionGradient = SystemColors.GradientInactiveCaption;
			ActiveBarCaptionText = SystemColors.ActiveCaptionText;
		}

		public void DrawBarCaption(Graphics g,  Rectangle rect, bool active)
		{
			// The gradient rectangle starts one pixel above the filled one, so the blend is laid
			// out over rc while only rect is painted; active selects the active pair of colours.
			Rectangle rc = new Rectangle(rect.Left, rect.Top - 1, rect.Width, rect.Height);
			using (LinearGradientBrush brush = new LinearGradientBrush(rc, active ? activeBarCaptionGradient : barCaptionGradient, active ? activeBarCaption : barCaption, LinearGradientMode.Vertical))
			{
				g.FillRectangle(brush, rect);
			}
		}

		public void DrawBarBackground(Graphics g,  Rectangle rect)
		{
			using (SolidBrush brush = new SolidBrush(BarBackground))
			{
				g.FillRectangle(brush, rect);
			}
		}

		/// <summary>
		/// Created at type initialisation with the constructor's default colours; callers share
		/// this one object, so calling UpdateColors on it changes every caption drawn through it
		/// afterwards.
		/// </summary>
		public static DrawManager defaultManager = new DrawManager();

	}
}
