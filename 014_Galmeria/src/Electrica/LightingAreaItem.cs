/*
 * Shows a lighting area contour as a tree node, taking its caption and icon from that contour
 * instead of the base room and floor checks.
 */
using System;
using Galmeria.SCS;

namespace Galmeria.Electrica {
	/// <summary>
	/// Зона освещения
	/// </summary>
	public class LightingAreaItem : AcadContourTreeItem
	{
        /// <summary>
        /// Kept as the derived type so AreaName and Image are read without casting RealObject.
        /// </summary>
        private LightingAreaContour _lightingAreaContour;
        public LightingAreaItem(LightingAreaContour lightingAreaContour, int paperId)
            :base(lightingAreaContour, paperId)
        {
            _lightingAreaContour = lightingAreaContour;
        }

		public override string Text
		{
			get
			{
                return _lightingAreaContour.AreaName;
			}
		}
        
        public override Enum Image
		{
			get
			{
                return _lightingAreaContour.Image;
			}
		}

	}
}
