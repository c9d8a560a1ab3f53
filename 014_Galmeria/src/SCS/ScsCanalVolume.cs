/*
 * Defines two persisted records for cable grooming. ScsCanalVolume describes a volume: its label,
 * id, size, cable group numbers and grooming layout. ScsCableVolumeAttachment keeps two parallel
 * lists, in which the same index pairs a cable master id with a volume label. AttachCables writes
 * those labels onto cables and clears the label of any cable whose master is not listed. Every
 * operation depends on the two lists staying the same length, which CheckIntegrity enforces by
 * emptying both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria;
using Galmeria.CAE;
using Galmeria.Acad;

namespace Galmeria.SCS
{
    [UgoType(2094,
        Text = "ScsCanalVolume",
        IsVisibleInUgoEditor = false,
        Version = ScsCanalVolume.version, 
        IsDo = true)]
    public class ScsCanalVolume
    {
        public const int version = 1;

        [UgoProperty]
        public string Label { get; set; }

        [UgoProperty]
        public int Id { get; set; }

        [UgoProperty]
        public double VolumeSize { get; set; }

        /// <summary>
        /// The group list is copied element by element, so later edits to either list do not affect
        /// the other.
        /// </summary>
        public ScsCanalVolume GetCopy()
        {
            ScsCanalVolume copy = new ScsCanalVolume();
            copy.Label = Label;
            copy.Id = Id;
            copy.VolumeSize = VolumeSize;
            copy.PueCableGroups.AddRange(new List<int>(PueCableGroups));
            copy.GroomingType = GroomingType;
            return copy;
        }

        /// <summary>
        /// Exposed without a setter; callers change the list in place, and a copy gets its own
        /// list.
        /// </summary>
        List<int> _pueCableGroups = new List<int>();
        [UgoProperty]
        public List<int> PueCableGroups
        {
            get
            {
                return _pueCableGroups;
            }
        }

        /// <summary>
        /// New volumes default to multi-layer grooming.
        /// </summary>
        CableGrooming.CableGroomingTypeEnum _cableGroomingType = CableGrooming.CableGroomingTypeEnum.MULTI_LAYER;
        [UgoProperty]
        public CableGrooming.CableGroomingTypeEnum GroomingType
        {
            get
            {
                return _cableGroomingType;
            }
            set
            {
                _cableGroomingType = value;
            }
        }
    }

    [UgoType(2095,
        Version = ScsCableVolumeAttachment.version, IsDo=true)]
    public class ScsCableVolumeAttachment
    {
        public const int version = 0;

        /// <summary>
        /// Integrity is checked first so that indexes found in MasterIds stay in range for
        /// VolumeLabels. For MasterIds [m1, m2] and labels ["V1", "V2"], a cable of m2 gets "V2"
        /// and a cable of m3 gets an empty label.
        /// </summary>
        public void AttachCables(List<ScsSegmentCable> cables)
        {
            CheckIntegrity();
            int masterIndex;
            foreach (ScsSegmentCable cable in cables)
            {
                masterIndex = MasterIds.IndexOf(cable.MasterId);
                if (masterIndex == -1)
                {
                    cable.VolumeLabel = String.Empty;
                }
                else
                {
                    cable.VolumeLabel = VolumeLabels[masterIndex];
                }
            }
        }

        /// <summary>
        /// A master id already present is ignored, so the first label recorded for a master wins
        /// until Clear is called.
        /// </summary>
        public void AddAttachment(GlobalId masterId, string volumeLabel)
        {
            if (MasterIds.Contains(masterId))
            {
                return;
            }
            if (String.IsNullOrEmpty(volumeLabel))
            {
                int index = MasterIds.IndexOf(masterId);
                if (index != -1)
                {
                    MasterIds.RemoveAt(index);
                    VolumeLabels.RemoveAt(index);
                    return;
                }
            }
            MasterIds.Add(masterId);
            VolumeLabels.Add(volumeLabel);
        }

        public void Clear()
        {
            MasterIds.Clear();
            VolumeLabels.Clear();
        }

        /// <summary>
        /// Lists of unequal length can no longer be paired by index, so both are dropped rather
        /// than risking a wrong label on a cable.
        /// </summary>
        public void CheckIntegrity()
        {
            if (MasterIds.Count != VolumeLabels.Count)
            {
                MasterIds.Clear();
                VolumeLabels.Clear();
            }
        }

        /// <summary>
        /// Parallel to MasterIds: the label at index i belongs to the master at index i.
        /// </summary>
        List<string> _volumeLabels = new List<string>();
        [UgoProperty]
        public List<string> VolumeLabels
        {
            get
            {
                return _volumeLabels;
            }
        }

        List<GlobalId> _masterIds = new List<GlobalId>();
        [UgoProperty]
        public List<GlobalId> MasterIds
        {
            get
            {
                return _masterIds;
            }
        }
    }
}
