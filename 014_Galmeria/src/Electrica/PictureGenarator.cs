/*
 * Renders a cable-gutter mount system or a gutter utility set, either into a bitmap image or into
 * a caller's draw context. Every public overload fills in defaults and funnels into one of two
 * private workers. The image path wraps a BitmapDrawContext around an optional earlier image and
 * draws with cells on. The CAD path draws straight into the given IDrawContext and returns the
 * dimension objects BitmapGenerator collected. Overloads taking a DbGcMountSystem pass its Stand
 * as the utility set, so both arguments reach the generator together.
 */
using System.Collections.Generic;
using System.Windows.Media;
using Galmeria.SCS;
using Galmeria.Acad;
using Galmeria.Studio;
using Galmeria.Studio.Drawing;
using Galmeria.ModuleBase;

namespace Galmeria.Electrica
{
    public class PictureGenarator : CwComponent
    {
        public System.Windows.Media.ImageSource GeneratePicture(DbScsGutterUtilitySet knot, ImageSource oldImage = null)
        {
            return this.GeneratePicture(knot, false, oldImage);
        }

        /// <summary>
        /// The utility-set-only path passes a null mount system and a base level of 0, and it
        /// discards the scale factor the generator reports.
        /// </summary>
        public System.Windows.Media.ImageSource GeneratePicture(DbScsGutterUtilitySet knot, bool mirrow, ImageSource oldImage = null)
        {
            double scaleFactor;
            return this.GeneratePicture(knot, null, 0, mirrow, out scaleFactor, oldImage);
        }

        public System.Windows.Media.ImageSource GeneratePicture(DbGcMountSystem gcSystem, double baseLevel, ImageSource oldImage = null)
        {
            double scaleFactor;
            return this.GeneratePicture(gcSystem, baseLevel, false, out scaleFactor, oldImage);
        }

        public System.Windows.Media.ImageSource GeneratePicture(DbGcMountSystem gcSystem, double baseLevel, out double scaleFactor, ImageSource oldImage = null)
        {
            return this.GeneratePicture(gcSystem, baseLevel, false, out scaleFactor, oldImage);
        }

        public System.Windows.Media.ImageSource GeneratePicture(DbGcMountSystem gcSystem, double baseLevel, bool mirrow, out double scaleFactor, ImageSource oldImage = null)
        {
            return this.GeneratePicture(gcSystem.Stand, gcSystem, baseLevel, mirrow, out scaleFactor, oldImage);
        }

        public List<Dimension> GenerateCadPicture(IDrawContext drawContext, DbGcMountSystem gcSystem, double baseLevel)
        {
            double scaleFactor;
            return this.GenerateCadPicture(drawContext, gcSystem, baseLevel, false, out scaleFactor);
        }

        public List<Dimension> GenerateCadPicture(IDrawContext drawContext, DbGcMountSystem gcSystem, double baseLevel, out double scaleFactor)
        {
            return this.GenerateCadPicture(drawContext, gcSystem, baseLevel, false, out scaleFactor);
        }

        public List<Dimension> GenerateCadPicture(IDrawContext drawContext, DbGcMountSystem gcSystem, double baseLevel, bool mirrow, out double scaleFactor)
        {
            return this.GenerateCadPicture(drawContext, gcSystem.Stand, gcSystem, baseLevel, mirrow, out scaleFactor);
        }

        /// <summary>
        /// Unlike the other CAD overloads, this one forwards the caller's options unchanged instead
        /// of building a PictureGenaratorOptions with cells and dimensions switched off.
        /// </summary>
        public IEnumerable<Dimension> GenerateCadPicture(IDrawContext drawContext, DbGcMountSystem gcSystem, CadPictureGenaratorOptions options, out double scaleFactor)
        {
            return this.GeneratePicture(drawContext, gcSystem.Stand, gcSystem, options, out scaleFactor);
        }

        List<Dimension> GenerateCadPicture(IDrawContext drawContext, DbScsGutterUtilitySet knot, DbGcMountSystem gcSystem, double baseLevel, bool mirrow, out double scaleFactor)
        {
            // Cells and dimensions are both turned off for drawings into an external context; only
            // the base level and mirroring come from the caller.
            PictureGenaratorOptions options = new PictureGenaratorOptions();
            options.BaseLevel = baseLevel;
            options.IsMirrow = mirrow;
            options.DrawCells = false;
            options.DrawDimensions = false;
            return this.GeneratePicture(drawContext, knot, gcSystem, options, out scaleFactor);
        }

        List<Dimension> GeneratePicture(IDrawContext drawContext, DbScsGutterUtilitySet knot, DbGcMountSystem gcSystem, PictureGenaratorOptions options, out double scaleFactor)
        {
            BitmapGenerator generator = new BitmapGenerator();
            // GetDimension is read from the same generator instance after drawing, so it has to
            // follow GeneratePicture.
            generator.GeneratePicture(knot, gcSystem, drawContext, options, out scaleFactor);
            return generator.GetDimension();
        }

        ImageSource GeneratePicture(DbScsGutterUtilitySet knot, DbGcMountSystem gcSystem, double baseLevel, bool mirrow, out double scaleFactor, ImageSource image = null)
        {
            PictureGenaratorOptions options = new PictureGenaratorOptions();
            options.BaseLevel = baseLevel;
            options.IsMirrow = mirrow;
            options.DrawCells = true;
            BitmapGenerator generator = new BitmapGenerator();
            // The image is taken from the context before the using block disposes it; oldImage,
            // when given, is handed to the context's constructor.
            using (BitmapDrawContext context = new BitmapDrawContext(image))
            {
                generator.GeneratePicture(knot, gcSystem, context, options, out scaleFactor);
                image = context.GetImage();
            }
            return image;
        }

        public void GenerateEmpty(IDrawContext drawContext)
        {
            BitmapGenerator.DrawEmpty(drawContext);
        }
    }
}
