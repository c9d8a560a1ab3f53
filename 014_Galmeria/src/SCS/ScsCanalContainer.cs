/*
 * Describes an obsolete node type titled as a channel container that carries height and
 * mount-frequency lists as Ugo properties. Through IStructureCompose it reports that objects can
 * be added to it, but cannot be removed or moved up or down.
 */
using System;
using Galmeria.Acad;
using System.Collections.Generic;

namespace Galmeria.SCS {
    [ObsoleteAttribute]
    [Acad.UgoType(2079, Text = "AcadCanalContainer", Version = ScsCanalContainer.version, IsVisibleInUgoEditor = false)]
    public class ScsCanalContainer : AcadNode, Acad.IStructureCompose {
        /// <summary>
        /// Feeds the Version of the UgoType attribute above.
        /// </summary>
        public const int version = 3;

        public ScsCanalContainer() {
            MountFreqList = new List<double>();
            TitleName = "Каналы";
            HeightList = new List<double>();
            MountFreqList = new List<double>();
        }

        [Acad.UgoProperty]
        public List<double> HeightList { get; set;}

        [Acad.UgoProperty]
        public List<double> MountFreqList { get; set;}

        public override Enum Image {
            get { return Acad.Images.PicNone; }
        }
        #region IStructureCompose Members

        bool Acad.IStructureCompose.IsCanAddToObj {
            get { return true; }
        }

        bool Acad.IStructureCompose.IsCanRemoveObj {
            get { return false; }
        }

        bool Acad.IStructureCompose.IsCanUpObj {
            get { return false; }
        }

        bool Acad.IStructureCompose.IsCanDownObj {
            get { return false; }
        }
        #endregion
    }
}
