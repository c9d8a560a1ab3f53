/*
 * Cabinet and telephone cross-connect object, bound to a DbScsShell database record through DbId.
 * The record supplies the tooltip, which OnSave writes into the wrapper after the base save. It
 * also supplies the dimensions that give the shell its 3D box. The label doubles as the title and
 * feeds the brief and medium notes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Data.UI;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Reflection;
using Galmeria.SCS.DbObjects;
using Galmeria.Studio.DocCore;

namespace Galmeria.SCS
{
    [NoteTable(Text = "Шкафы, Телефонные кроссы")]
    public class ScsShell : ScsVerticalCableObject
    {
        public const int version = 13;
        [SpecField(Text ="Привязка к БД")]
        public DbScsShell Db
        {
            get { return this.DbRef as DbScsShell; }
        }
        #region Маркировочные свойства
        /// <summary>
        /// Stays at -1 until a database record is chosen.
        /// </summary>
        private int _DbId = -1;
        [UgoProperty]
        public override int DbId
        {
            get { return _DbId; }

            set
            {
                _DbId = value;
            }
        }

        [Property(Text = "Привязка к БД", Category = "1. Характеристики", ReadOnly = false)]
        [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(System.Drawing.Design.UITypeEditor))]
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [TypeConverter(typeof(DbIdConverter))]
        [PropPageButton(Text = "Привязка к БД", Icon = Galmeria.Data.Images.dbs, HandlerType = typeof(DbIdEditorButtonHandler))]
        [PropertyOrder(102)]
        public virtual int DbIdPrp
        {
            // Property-grid face of DbId, carrying the database picker editor, converter and page
            // button declared above.
            get { return DbId; }
            set { DbId = value; }
        }

        public Type DbIdPrpType
        {
            get
            {
                // The runtime type of the object returned by EmptyDbRef for this shell.
                return this.EmptyDbRef().GetType();
            }
        }

        protected override int GetDbId()
        {
            return DbId;
        }

        private bool _IsSpec = true;
        [Property(Text = "Выводить в спецификацию", Category = "1. Характеристики")]
        [UgoProperty]
        [PropertyOrder(103)]
        public override bool IsSpec
        {
            get { return _IsSpec; }
            set { _IsSpec = value; }
        }
        private string _Label = "-";
        [Property(Text = "Имя (Маркировка)", Category = "1. Характеристики")]
        [UgoProperty]
        [PropertyOrder(100)]
        public override string Label
        {
            get { return _Label; }
            set
            {
                // Setting the label also sets the title, keeping the two identical.
                _Label = value;
                TitleName = value;
            }
        }
        #endregion
        #region Конструкторы
        public ScsShell()
        {
            _isMaster = false;
            _isSlave = false;
        }
        #endregion
        #region Методы класса
        #region Сохранение данных в ws-объект
        public override void OnSave(Galmeria.Acad.IWsWoWrapper wo)
        {
            base.OnSave(wo);
            // Runs after base.OnSave, so the tooltip assigned here is the last one written to the
            // wrapper.
            wo.TooltipString = this.GetTooltipString();
        }
        #endregion

        public override string GetTooltipString()
        {
            // The record's name takes priority; a null or empty name falls back to the base
            // tooltip.
            if (string.IsNullOrEmpty(Db.DbName))
            {
                return base.GetTooltipString();
            }
            else
                return Db.DbName;
        }

        #endregion

        public override bool GetNoteData(global::Galmeria.Acad.NoteTypeEnum type,
            out global::Galmeria.Acad.CadNoteTypeList noteType,
            out global::Galmeria.Acad.AcadNoteLineArrow arrowType,
            out string[] strData)
        {
            // All out parameters are assigned first, as C# requires before any return.
            noteType = CadNoteTypeList.UP_LINE_TYPE;
            strData = null;
            arrowType = (AcadNoteLineArrow)(-1);
            // Long and very long notes are declined. Brief shows the label, and medium shows the
            // label and mounting height; for example, label A1 at height 1200 gives the strings A1
            // and 1200.
            switch (type)
            {
                case NoteTypeEnum.LONG:
                case NoteTypeEnum.VERY_LONG:
                    return false;
                case NoteTypeEnum.BRIEF:
                    noteType = CadNoteTypeList.UP_LINE_TYPE;
                    strData = new string[] { Label };
                    return true;
                case NoteTypeEnum.MIDLE:
                    noteType = CadNoteTypeList.UP_LINE_TYPE;
                    strData = new string[] { Label, MountingHeight.ToString() };
                    return true;
                default:
                    break;
            }
            return false;
        }

        public override bool IsDoMarking
        {
            get
            {
                // Marking is always off, and assignments are ignored.
                return false;
            }
            set
            {

            }
        }

        protected override bool IsBoxDefined
        {
            get
            {
                return true;
            }
        }

        protected override Point3d BoxSize
        {
            get
            {
                // Any database dimension of 10 or less yields an empty size. Otherwise width,
                // depth and height are passed in that order; for example, 600, 800 and 2000 give
                // (600, 800, 2000), while a depth of 8 gives an empty point.
                if (Db.DbHeight <= 10)
                    return new Point3d();
                if (Db.DbWidth <= 10)
                    return new Point3d();
                if (Db.DbDepth <= 10)
                    return new Point3d();
                return new Point3d(Db.DbWidth, Db.DbDepth, Db.DbHeight);
            }
        }
        public override InsertPoint3dGenType InsertPointType
        {
            get
            {
                // The shell is inserted at the middle of its box.
                return InsertPoint3dGenType.MIDDLE;
            }
        }

    }
}
