/*
 * Abstract base for vertically placed equipment that carries a mounting height in meters. A change
 * made through MountingHeightProp calls a subclass hook, regenerates 3D, and moves the drawing
 * object's 3D center to the new height at the stored Position's X and Y. Regen3D recalculates
 * heights from MountingHeight before the base regeneration, and Get3DViews builds the trace from
 * the low end up to the mounting height. Subclasses supply Label and can define a 3D box size.
 */
using System;
using System.Collections.Generic;

using Galmeria.Utils;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio.DocCore;
using Galmeria.Studio;
using Galmeria.Data.UI;


namespace Galmeria.Acad
{
    [NoteTable(Text = "Оборудование")]
    public abstract class AcadVerticalTraceObject : AcadVerticalTrace, ICad3dBox, I3dGenElement
    {
        #region public members

        public new const int version = 4;

        [UgoProperty]
        [NoteField(Text = "Высота установки, м [Выноска]")]
        public double MountingHeight { get; set; }

        [Property(Text = "Высота установки, м", Category = "1. Характеристики", ExceptApplication = new ApplicationTypeEnum[] { ApplicationTypeEnum.Road })]
        [PropertyOrder(120)]
        public virtual double MountingHeightProp
        {
            get { return MountingHeight;}
            set 
            {
            
                // Setting an equal value skips the hook, the regeneration and the drawing update.
                if (!MountingHeight.Equals(value))
                {
                    MountingHeight = value;
                    OnMountingHeightChanged();
                    Regen3D();
                    
                    // The using block disposes the wrapper after the Open and Close pair has run.
                    using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
                    {
                        wo.workWith(AcId);
                        wo.Open();
                        // Meters are multiplied by 1000 and divided by AcadUnitSize: 2.5 m gives z
                        // = 2500 when AcadUnitSize is 1, and 250 when it is 10.
                        wo.Center3D = new Point3d(Position.X, Position.Y, value * 1000.0 / AcadUnitSize);
                        wo.Close();
                    }
                }
            }
        }

        public override void Regen3D()
        {
            RecalcHeight(new List<double> { MountingHeight }, true, true);
            base.Regen3D();
        }

        protected virtual void OnMountingHeightChanged()
        {
        }
        #endregion public members

        #region IAcadVerticalTrace Members
        public virtual InsertPoint3dGenType InsertPointType { get { return InsertPoint3dGenType.MIDDLE; } }
        #endregion

        #region IAcadObject Members

        public override List<IViewPart> Get3DViews()
        {
            // The trace length is the mounting height minus the low end, for example 3.0 - 0.5 =
            // 2.5.
            return GetVerticalTrace(MountingHeight - LowHeight);
        }

        #endregion

        #region IAcadNode Members

        public override bool IsVerticalObject
        {
            get
            {
                return true;
            }
        }

        public override double ObjectHeight
        {
            get
            {
                return MountingHeight;
            }
            // Unlike MountingHeightProp, this setter writes the height without the hook, without
            // regeneration and without moving the drawing object.
            set
            {
                MountingHeight = value;
            }
        }

        [NoteField(Text = "Обозначение. Маркировка. [Выноска]")]
        public string ObjectLabel { get { return Label; } set { Label = value; } }

        public abstract string Label { get; set; }

        #endregion

        #region ICad3dBox Members

        bool ICad3dBox.IsBoxDefined
        {
            get { return IsBoxDefined; }
        }
        /// <summary>
        /// By default no box is defined and BoxSize is a default Point3d.
        /// </summary>
        protected virtual bool IsBoxDefined { get { return false; } }

        Point3d ICad3dBox.BoxSize { get { return BoxSize; } }
        protected virtual Point3d BoxSize { get { return default(Point3d); } }

        #endregion
    }
}
