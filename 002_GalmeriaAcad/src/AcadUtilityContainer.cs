/*
 * Defines an obsolete node type registered as UGO type 102, version 2, hidden from the UGO editor
 * and titled "Узлы:" by default. Through IStructureCompose it allows adding children and moving
 * them up and down, but not removing them.
 */
using System;
using Galmeria.Platform;

namespace Galmeria.Acad
{
    [Obsolete]
    [UgoType(102, Text = "AcadUtilityContainer", Version = 2, IsVisibleInUgoEditor = false)]
    public class AcadUtilityContainer : AcadNode, IStructureCompose
    {
        /// <summary>
        /// Matches the Version in the UgoType attribute; registration in UgoDataBankComponent reads
        /// the attribute's value, not this constant.
        /// </summary>
        public const int version = 2;

        public AcadUtilityContainer()
        {
            TitleName = "Узлы:";
        }

        public override Enum Image
        {
            get
            {
                return Images.UtilityContainer;
            }
        }

        bool IStructureCompose.IsCanAddToObj
        {
            get { return true; }
        }

        bool IStructureCompose.IsCanRemoveObj
        {
            get { return false; }
        }

        bool IStructureCompose.IsCanUpObj
        {
            get { return true; }
        }

        bool IStructureCompose.IsCanDownObj
        {
            get { return true; }
        }
    }
}
