/*
 * Models a fitting node in the drawing that is always reported as a specification item and groups
 * gutter, cable and tube fittings as children. Both the tooltip and the specification rows come
 * from walking those three child kinds in turn. The incut flag is read from the drawing wrapper on
 * Attach and forced off on every save. The four arm sizes can be read and written together as one
 * FittingArmSizes object.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Reflection;
using Galmeria.Data;

namespace Galmeria.SCS
{
    [Galmeria.CAE.SpecTableRootAttribute]
    [UgoType(2060, Text = "Фиттинг", Version = version, IsShowInPropPage = false)]
    public class ScsFitting : AcadNode, IDbSpecificationObject, IDbIdProvider
    {
        public const int version = 7;

        private ScsFittingTypeEnum _fittingType;
        private ScsAngleType _angleType;
        /// <summary>
        /// Starts true, but Attach overwrites it from the wrapper and every save clears it.
        /// </summary>
        private bool _isIncutFlag = true;
        private double _specCount = 1;
        /// <summary>
        /// All four arm sizes start at -1 and are moved as a group through ArmsSizes.
        /// </summary>
        private double _maxW = -1;
        private double _maxD = -1;
        private double _minW = -1;
        private double _minD = -1;

        public ScsFitting()
        {
            TitleName = "Соединительный элемент";
        }

        public override void Attach(IWsWoWrapper wo)
        {
            base.Attach(wo);
            // Copies the wrapper's stored incut state so the flag matches the drawing object once
            // attached.
            _isIncutFlag = wo.VolumeIncut;
        }

        public override void OnSave(IWsWoWrapper wo)
        {
            base.OnSave(wo);
            // The tooltip is rebuilt from the current children on each save, so it reflects any
            // child fittings added or removed since the last save.
            wo.TooltipString = GetTooltipString();
            // The wrapper and the local flag are both cleared, so a save always ends with incut
            // off, whatever the earlier value.
            wo.VolumeIncut = false;
            _isIncutFlag = false;
        }

        public override string GetTooltipString()
        {
            // Starts with the title and appends one line per child: gutter fittings first, then
            // cable, then tube; one gutter child and one tube child give three lines.
            string tooltopString = TitleName;
            foreach (ScsGcFitting fitting in GetChildren<ScsGcFitting>(typeof(ScsGcFitting)))
            {
                tooltopString += "\n" + fitting.TitleName;
            }
            foreach (ScsCableFitting fitting in GetChildren<ScsCableFitting>(typeof(ScsCableFitting)))
            {
                tooltopString += "\n" + fitting.TitleName;
            }
            foreach (ScsTubeFitting tube in GetChildren<ScsTubeFitting>(typeof(ScsTubeFitting)))
            {
                tooltopString += "\n" + tube.TitleName;
            }
            return tooltopString;
        }

        public int DbId
        {
            // Fixed at -1 with a setter that discards the value, so this node never carries its
            // own database id.
            get { return -1; }
            set {}
        }

        public bool IsIncutFlag
        {
            get { return _isIncutFlag; }
            set { _isIncutFlag = value; }
        }

        [UgoProperty]
        [Property(Text = "Тип элемента", Category = CommonCategories.Characteristic)]
        [PropertyOrder(201)]
        public ScsFittingTypeEnum FittingType
        {
            get { return _fittingType; }
            set { _fittingType = value; }
        }

        /// <summary>
        /// Shown in the property page only when FittingType is ANGLE.
        /// </summary>
        [DynamicPropertyFilter("FittingType", "ANGLE")]
        [Property(Text = "Тип угла", Category = CommonCategories.Characteristic)]
        [PropertyOrder(203)]
        [UgoProperty]
        public ScsAngleType AngleType
        {
            get { return _angleType; }
            set { _angleType = value; }
        }

        List<IDbSpecificationObject> IDbSpecificationObject.ChildReportObjects
        {
            get
            {
                // Flattens the report objects of every child, cable fittings first, then gutter,
                // then tube; the fitting adds no row of its own here.
                List<IDbSpecificationObject> objs = new List<IDbSpecificationObject>();
                List<ScsCableFitting> cableFitings = GetChildren<ScsCableFitting>(typeof(ScsCableFitting));
                foreach (ScsCableFitting cableFitting in cableFitings)
                {
                    objs.AddRange(((IDbSpecificationObject)cableFitting).ChildReportObjects);
                }
                List<ScsGcFitting> fittings = GetChildren<ScsGcFitting>(typeof(ScsGcFitting));
                foreach (ScsGcFitting fitting in fittings)
                {
                    objs.AddRange(((IDbSpecificationObject)fitting).ChildReportObjects);
                }
                List<ScsTubeFitting> tubeFittings = GetChildren<ScsTubeFitting>(typeof(ScsTubeFitting));
                foreach (ScsTubeFitting tubeFitting in tubeFittings)
                {
                    objs.AddRange(((IDbSpecificationObject)tubeFitting).ChildReportObjects);
                }

                return objs;
            }
        }

        public double SpecCount
        {
            get { return _specCount; }
            set { _specCount = value; }
        }

        public bool IsSpec
        {
            // Always reports true and ignores writes.
            get { return true; }
            set { }
        }

        [UgoProperty]
        public double MaxW
        {
            get { return this._maxW; }
            set { this._maxW = value; }
        }

        [UgoProperty]
        public double MaxD
        {
            get { return this._maxD; }
            set { this._maxD = value; }
        }

        [UgoProperty]
        public double MinW
        {
            get { return this._minW; }
            set { this._minW = value; }
        }

        [UgoProperty]
        public double MinD
        {
            get { return this._minD; }
            set { this._minD = value; }
        }

        public FittingArmSizes ArmsSizes
        {
            get
            {
                // Builds a new snapshot on each read, so editing the returned object leaves this
                // fitting unchanged until it is assigned back.
                return new FittingArmSizes
                           {
                               MaxW = this.MaxW,
                               MaxD = this.MaxD,
                               MinW = this.MinW,
                               MinD = this.MinD
                           };
            }
            set
            {
                // A null assignment is ignored and leaves all four sizes as they were.
                if (value == null) return;
                this.MaxW = value.MaxW;
                this.MaxD = value.MaxD;
                this.MinW = value.MinW;
                this.MinD = value.MinD;
            }
        }

        protected override void SetDefaultObjectLayer()
        {
            // Looks up the layer configured under the class name ScsFitting; if none is
            // configured, the method returns without assigning a layer.
            var systemLayer = CaeModule.SettingsService.LayerSettings.GetLayer(typeof(ScsFitting).Name);
            if (systemLayer == null)
            {
                return;
            }
            ToolwareModule.LayerService.SetObjectLayer(this, systemLayer);
        }

        #region Overrides of AcadNode

        public override Enum Image
        {
            // The same triple icon for every fitting, whatever its FittingType.
            get { return Galmeria.ObjectLib.WireCommon.Images.Triple; }
        }

        #endregion
    }
}
