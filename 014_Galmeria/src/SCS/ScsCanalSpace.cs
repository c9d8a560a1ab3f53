/*
 * Settings of one space inside a cable canal: label, volume, separators, separator count and cable
 * grooming type. They are exposed as UGO properties through attributes. SetData and GetData copy
 * the values from and to a GroomingSpaceItem.
 */
using Galmeria.SCS;
using Galmeria.Acad;
using Galmeria.Kit;

namespace Galmeria.SCS
{
    [UgoType(2096, Text = "ScsCanalSpace", Version = version, IsVisibleInUgoEditor = false, IsDo = true)]
	public class ScsCanalSpace
	{
        public const int version = 1;
        /// <summary>
        /// New spaces start with separators on and multi-layer grooming.
        /// </summary>
        private bool _isSeparators = true;
        private CableGrooming.CableGroomingTypeEnum _cableGroomingType = CableGrooming.CableGroomingTypeEnum.MULTI_LAYER;

        [UgoProperty]
        public string Label { get; set; }

        [UgoProperty]
        public double VolumeSize { get; set; }

        [UgoProperty]
        public bool IsSeparators
        {
            get { return _isSeparators; }
            set { _isSeparators = value; }
        }

        [UgoProperty]
        public int SeparatorCount { get; set; }

        [UgoProperty]
        public CableGrooming.CableGroomingTypeEnum GroomingType
        {
            get { return _cableGroomingType; }
            set { _cableGroomingType = value; }
        }

        /// <summary>
        /// Returns a new instance carrying the label, volume, grooming type and separator flag.
        /// </summary>
        public ScsCanalSpace GetCopy()
        {
			return new ScsCanalSpace()
			{
                Label = Label,
                VolumeSize = VolumeSize,
                GroomingType = GroomingType,
                IsSeparators = IsSeparators,
			};
        }

        /// <summary>
        /// IsSeparators corresponds to the item's IsHavePartitions and Label to its SpaceLabel.
        /// </summary>
        public void SetData(GroomingSpaceItem itemSpace)
        {
            IsSeparators = itemSpace.IsHavePartitions;
            Label = itemSpace.SpaceLabel;
            VolumeSize = itemSpace.VolumeSize;
            GroomingType = itemSpace.GroomingType;
        }

        public void GetData(GroomingSpaceItem itemSpace)
        {
            itemSpace.IsHavePartitions = IsSeparators;
            itemSpace.VolumeSize = VolumeSize;
            itemSpace.GroomingType = GroomingType;
        }
	}
}
