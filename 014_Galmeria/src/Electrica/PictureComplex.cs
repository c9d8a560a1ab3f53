/*
 * Wraps this CAD complex object, which is hidden from the UGO editor, in a drawing context and
 * hands it to the shared picture generator.
 */
using System;
using Galmeria.CAE;
using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio.Drawing;
using Galmeria.SCS;
using static Galmeria.SCS.ScsWireCommonModule;

namespace Galmeria.Electrica
{
    [UgoType(200000, Version = version, Text = "Picture", IsVisibleInUgoEditor = false)]
    public class PictureComplex : AcadComplex
    {
        public const int version = 2;

        public void Draw(DbGcMountSystem gcSystem, double baseLevel, out double scaleFactor)
        {
            IDrawContext dc = new AcadDrawContext(this);
            // scaleFactor is whatever the generator reports; this method passes it straight back.
            ScsWireCommonModule.PictureGenarator.GenerateCadPicture(dc, gcSystem, baseLevel, out scaleFactor);
        }
    }
}
