/*
 * Presents one cable segment, with a multiplicity, as a tree and table row inside a cable volume.
 * Almost every property reads through Cable or Cable.Db, so Cable must be assigned before the item
 * is displayed. VolumeLabel translates an empty label on the cable into the "not attached" text
 * and back, and records any accepted edit in IsModifyAttachment. Image follows the attachment
 * state.
 */
using System;
using System.Collections.Generic;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Tree;
using Galmeria.Platform;
using Galmeria.Acad;
using Galmeria.Studio;
using System.ComponentModel;
using Galmeria.Reflection;
using Galmeria.CAE;
using Galmeria.Design;

namespace Galmeria.SCS
{
    [NoteTable(Text = "Кабель в объеме", Visible=false)]
    public class GroomingCableItem : ItemComposite
    {
        public const string NotAttached = "Не привязан";

        /// <summary>
        /// Outside AutoCAD: MasterName "A", CableCount 3 and DbName "K" give "A: 3xK". Under
        /// AutoCAD the label and diameter are used instead and the master name is dropped: Label
        /// "L", count 3 and diameter 8 give "L   Ø3x8мм". An empty or null master name adds no ":
        /// ".
        /// </summary>
        public override string Text
        {
            get
            {
                string masterName = Cable.MasterName;
                if (!string.IsNullOrEmpty(masterName))
                {
                    masterName += ": ";
                }
                string cableName = String.Empty;
                if (CaeApplication.ApplicationType != ApplicationTypeEnum.Acad)
                {
                    if (CableCount > 1)
                    {
                        cableName = String.Format("{0}{1}x{2}", masterName, CableCount, Cable.Db.DbName);
                    }
                    else
                    {
                        cableName = String.Format("{0}{1}", masterName, Cable.Db.DbName);
                    }
                }
                else
                {
                    if (CableCount > 1)
                    {
                        cableName = String.Format("{0}   Ø{1}x{2}мм", Cable.Label, CableCount, Cable.Db.Diameter);
                    }
                    else
                    {
                        cableName = String.Format("{0}   Ø{1}мм", Cable.Label, Cable.Db.Diameter);
                    }
                }

                return cableName;
            }
        }

        [NoteField(Text = "Кабель")]
        public ScsSegmentCable Cable { get; set; }

        /// <summary>
        /// Value list for the VolumeLabel editor; it holds only NotAttached, and the setter accepts
        /// only values from this list.
        /// </summary>
        public List<string> VolumeLabelValues
        {
            get
            {
                return new List<string> { NotAttached };
            }
        }

        /// <summary>
        /// Set to true by each VolumeLabel assignment the setter accepts; nothing in this class
        /// clears it.
        /// </summary>
        public bool IsModifyAttachment { get; set; }

        /// <summary>
        /// Raises both notifications so the tree redraws the label and the attachment icon after
        /// the cable changes outside this item.
        /// </summary>
        public void RefreshItemState()
        {
            OnTextChanged();
            OnImageChanged();
        }

        [TypeConverter(typeof(ValueListConverter<string>))]
        [PropertyOrder(100)]
        [Property(Text = "Привязка к объему")]
        public string VolumeLabel
        {
            get
            {
                if (string.IsNullOrEmpty(Cable.VolumeLabel))
                {
                    return NotAttached;
                }
                return Cable.VolumeLabel;
            }
            // Values missing from the list are ignored and leave IsModifyAttachment unchanged.
            // Index 0 stores an empty label rather than the "not attached" text, so the getter
            // maps it back and Image picks the unattached icon.
            set
            {
                List<string> values = VolumeLabelValues;
                int dbIndex = values.IndexOf(value);
                if (dbIndex == -1)
                {
                    return;
                }
                IsModifyAttachment = true;
                if (dbIndex == 0)
                {
                    Cable.VolumeLabel = String.Empty;
                    return;
                }
                Cable.VolumeLabel = value;
            }
        }

        [Property(Text = "Привязка к БД", ReadOnly=true)]
        [PropertyOrder(102)]
        public string DbCableName
        {
            get
            {
                return Cable.Db.DbName;
            }
        }

        [PropertyOrder(103)]
        [Property(Text = "Диаметр кабеля мм", ReadOnly = true)]
        public double DbDiameter
        {
            get
            {
                return Cable.Db.Diameter;
            }
        }

        [Property(Text = "Число кабелей", ReadOnly=true)]
        [NoteField(Text = "Количество")]
        [PropertyOrder(104)] 
        public int CableCount { get; set; }

        [PropertyOrder(105)]
        [Property(Text = "Маркировка кабеля", ReadOnly=true)]
        public string WireLabel
        {
            get
            {
                return Cable.Label;
            }
        }

        [Property(Text = "Откуда", ReadOnly=true)]
        [PropertyOrder(106)]
        public string MasterName
        {
            get
            {
                return Cable.MasterName;
            }
        }

        /// <summary>
        /// Count prefix for notes: a count of 1 or less gives an empty string, and 4 gives "4x".
        /// </summary>
        [NoteField(Text = "Количество ( N > 1 = Nx)")]
        public string CableCountNStr
        {
            get
            {
                if (CableCount <= 1)
                {
                    return String.Empty;
                }

                return String.Format("{0}x", CableCount);
            }
        }

        /// <summary>
        /// Unattached cables get the plain group icon; any explicit volume label gets the hand
        /// variant.
        /// </summary>
        public override Enum Image
        {
            get
            {
                if (VolumeLabel == NotAttached)
                {
                    return Galmeria.ObjectLib.WireCommon.Images.GroupSegment;
                }
                return Galmeria.ObjectLib.WireCommon.Images.GroupSegmentHand;
            }
        }
    }

}
