/*
 * Shows one canal mount system as a categorized tree node whose text is the system's database
 * name. The category label and the icon are both chosen by testing the system's runtime type
 * against the same three mount-system classes in the same order.
 */
using System;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Studio.Tree;

namespace Galmeria.SCS.CableGrooming
{
    sealed class GroomingCanalItem : ItemComposite
    {
        public GroomingCanalItem(DbCanalMountSystem ms)
        {
            Text = ms.DbName;
            MountSystem = ms;
            IsCategorized = true;
        }

        public DbCanalMountSystem MountSystem { get; set; }

        public override string Category
        {
            get
            {
                // The type tests run in order, so the first matching class decides the label; any
                // other type gets "-".
                if (MountSystem is DbCcMountSystem) return "Короба";
                if (MountSystem is DbGcMountSystem) return "Лотки";
                if (MountSystem is DbTbMountSystem) return "Трубы";
                return "-";
            }
        }

        public override Enum Image
        {
            get
            {
                if (MountSystem is DbCcMountSystem) return Images.Canal;
                if (MountSystem is DbGcMountSystem) return Images.CanalMountSystem;
                if (MountSystem is DbTbMountSystem) return Images.GroupSegment;
                // Any other mount-system type has no icon.
                return null;
            }
        }
    }
}
