
/*
 * Declares an internal AcadData subtype whose only member is a version constant of 2 that hides
 * the base constant.
 */
using Galmeria.Data;
using Galmeria.ModuleBase;

using Galmeria.Platform;
using Galmeria.Platform.PlatformIfaces;

using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;

namespace Galmeria.Acad
{
    class AcadPartEquipment : AcadData
    {
        #region consant version
        public new const int version = 2;
        #endregion
    }
}
