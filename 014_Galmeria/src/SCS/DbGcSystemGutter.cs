/*
 * A gutter part that sits under a plain in a mounting system. It holds the chosen gutter and a
 * fitting configuration, and keeps the two consistent by series. A filter limits which
 * configurations are offered, and the gutter setter drops a configuration whose series does not
 * match. The parent chain runs from this part to a DbGcSystemPlain and then to a DbGcMountSystem.
 * That chain feeds the label, the level name and the context-menu command that opens a check
 * dialog on GutterFittings. ChildDbObjects turns a run length into specification entries for the
 * gutter, segment utilities, cover and joints.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Studio;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;
using Galmeria.Acad;
using Galmeria.Reflection;
using Galmeria.SCS.DbObjects;

// ReSharper disable once CheckNamespace
namespace Galmeria.SCS
{
    [ItemSerializable]
    public class DbGcSystemGutter : DbGcMsPart
    {
        #region Поля

        private DbScsGcSeriaConfigiration _configuration;
        private DbScsGutterCanal _gutter;

        #endregion

        #region Cвойства

         public string Label
        {
            // Parent must be a DbGcSystemPlain. Otherwise the "as" cast gives null and reading
            // Label throws.
            get { return (Parent as DbGcSystemPlain).Label; }
        }

         public string LevelName
        {
            get
            {
                // Unlike Label, this returns an empty string when the parent is not a plain or has
                // no level.
                var plain = Parent as DbGcSystemPlain;
                if (plain == null)
                    return string.Empty;
                var level = plain.KnotLevel;
                return level == null ? string.Empty : level.Text;
            }
        }

        public override string Text
        {
            get
            {
                if (Gutter != null)
                    return string.Format("Лоток: {0}", Gutter.DbName);
                return "Лоток";
            }
        }

        [PropertyOrder(101)]
        [Property(Category = "Параметры", Text = "Конфигурация соединительных элементов", EditorType = typeof(DbEditorExistObject))]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject)]
        public DbScsGcSeriaConfigiration Configuration
        {
            get { return _configuration; }
            set
            {
                // Assigning the same reference does nothing, so OnTextChanged fires only on a real
                // change.
                if (_configuration == value)
                    return;
                _configuration = value;
                OnTextChanged();
            }
        }

        /// <summary>
        /// A configuration is accepted in any of these cases: no gutter is chosen, the application
        /// is SCS or House, the configuration's segment series is empty, or that series equals the
        /// gutter's DbSeries. For example, with gutter series "A", configurations with series "A"
        /// or an empty series pass and "B" is rejected.
        /// </summary>
        public bool ConfigurationFilter(DbScsGcSeriaConfigiration config)
        {
            if (Gutter==null)
            {
                return true;
            }
            if (CaeApplication.ApplicationType == ApplicationTypeEnum.SCS ||
                    CaeApplication.ApplicationType == ApplicationTypeEnum.House)
            {
                return true;
            }
            if (string.IsNullOrEmpty(config.GutterSegment.GutterSeria))
            {
                return true;
            }
            if (config.GutterSegment.GutterSeria == Gutter.DbSeries)
            {
                return true;
            }
            return false;
        }


        [PropertyOrder(100)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject)]
        [Property(Category = "Параметры", Text = "Лоток", EditorType = typeof(DbEditorExistObject))]
        public DbScsGutterCanal Gutter
        {
            get { return _gutter; }
            set
            {

                // The gutter is stored before the check. A configuration whose series differs is
                // then cleared, under the same conditions the filter uses. A null gutter keeps the
                // configuration.
                _gutter = value;
                if (Configuration != null && value != null)
                {
                    if (CaeApplication.ApplicationType != ApplicationTypeEnum.SCS &&
                        CaeApplication.ApplicationType != ApplicationTypeEnum.House && 
                        !string.IsNullOrEmpty(Configuration.GutterSegment.GutterSeria))
                    {
                        if (value.DbSeries != Configuration.GutterSegment.GutterSeria)
                        {
                            // Clearing the configuration goes through its setter, which raises
                            // OnTextChanged. OnTextChanged below raises it again.
                            Configuration = null;
                        }
                    }
                }
                OnTextChanged();
            }
        }

        [PropertyOrder(201)]
        [DatabaseSerializable]
        [Property(Category = "Комплектация", Text = "Тип комплектации")]
        public DbGcStrightSegmentComplectType ComplectType { set; get; }

        public SystemGutterFittings GutterFittings { set; get; }

        /// <summary>
        /// This is static, so the flag is shared by every gutter part. When it is false,
        /// ChildDbObjects adds no joint entries.
        /// </summary>
        private static bool _automaticallyCalculateJoint = true;
        public static bool AutomaticallyCalculateJoint
        {
            get
            {
                return DbGcSystemGutter._automaticallyCalculateJoint;
            }
            set {
                DbGcSystemGutter._automaticallyCalculateJoint = value;
            }
        } 
        #endregion

        #region Методы

        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            var items = new List<ContextMenuCommandItem>();
            items.AddRange(base.GetMenuItems(isReadOnly));
            // The check command is offered only when the grandparent is a mount system and the
            // tree is editable.
            if (MountSystem != null && !isReadOnly)
            {
                var childObjectTreeMenu = new ContextMenuCommandItem()
                {
                    Text="Проверить подбор соединительных элементов",
                    Image = Galmeria.ObjectLib.WireCommon.Images.ChooseButton,
                    ClickDelegate = LinkItemClick
                };
                items.Add(childObjectTreeMenu);
            }
            return items;
        }

        private void LinkItemClick(MenuItemClickEventArgs eventArgs)
        {
            // The mount system is linked first. Then a modal dialog without a toolbar or a cancel
            // button shows GutterFittings.
            ScsWireCommonModule.GcDbAdaptorService.LinkToDbGc(MountSystem);
            var form = new UppForm();
            form.Text = "Проверка подбора соединительных элементов";
            form.Upp.ShowToolStrip = false;
            form.ShowCancelButton = false;
            form.SelectObject(GutterFittings);
            form.ShowDialog();
        } 

        private DbGcMountSystem MountSystem
        {
            get
            {
                // The mount system is the grandparent. It is null when there is no parent, or when
                // the grandparent is of another type.
                if (Parent == null) return null;
                return Parent.Parent as DbGcMountSystem;
            }
        }

        /// <summary>
        /// Returns an empty list when the gutter or fittings are missing. Otherwise the gutter
        /// comes first, with SpecCount equal to the length. Without a configuration nothing more is
        /// added. Segment utilities are counted twice, once from the configuration's complect type
        /// and once from this part's own. Then the cover and joint entries are added.
        /// </summary>
        internal List<IDbSpecificationObject> ChildDbObjects(double length)
        {
            var dbObjects = new List<IDbSpecificationObject>();

            if (Gutter == null)
                return dbObjects;
            if (GutterFittings==null)
            {
                return dbObjects;
            }
            var specobject = new SpecGutterCanalRefToDb();
            specobject.DbId = Gutter.DbId;
            specobject.SpecCount = length;
            dbObjects.Add(specobject);

            if (Configuration == null)
                return dbObjects;
            double countSeg = 0;
            // METER rounds the length up, and SEGMENT rounds up the number of segments. For
            // example, length 7.3 with SegLength 3 gives 8 for METER and ceil(2.43) = 3 for
            // SEGMENT.
            if (Configuration.GutterSegment.ComplectType == DbGcStrightSegmentComplectType.METER)
            {
                countSeg = Math.Ceiling(length);
            }
            if (Configuration.GutterSegment.ComplectType == DbGcStrightSegmentComplectType.SEGMENT
                && Gutter.SegLength > 0)
            {
                countSeg = Math.Ceiling(length/Gutter.SegLength);
            }
            // A count of zero means no utilities. That happens when the complect type is neither
            // METER nor SEGMENT, or when SEGMENT is used with a SegLength that is not positive.
            if (countSeg > 0)
            {
                dbObjects.AddRange(DbUtilityUnit.GetUtilities(Configuration.GutterSegment, countSeg));
            }
            // The count is reset so that the configuration's result does not carry over into this
            // part's own complect type.
            countSeg = 0;
            if (ComplectType == DbGcStrightSegmentComplectType.METER)
            {
                countSeg = Math.Ceiling(length);
            }
            if (ComplectType == DbGcStrightSegmentComplectType.SEGMENT
                && Gutter.SegLength > 0)
            {
                countSeg = Math.Ceiling(length / Gutter.SegLength);
            }
            if (countSeg>0)
            {
                dbObjects.AddRange(DbUtilityUnit.GetUtilities(this, countSeg));
            }
            // A separate cover is listed only for a gutter that is not covered and has a cover
            // selected. It is counted by length.
            if (!Gutter.IsCovered && GutterFittings.DbCover != null)
            {
                var cover = new ScsGutterCover();
                cover.DbId = GutterFittings.DbCover.DbId;
                cover.SpecCount = length;
                dbObjects.Add(cover);
            }
           
            if (Gutter.SegLength > 0 && AutomaticallyCalculateJoint)
            {
                // Joints number one less than the segments, with zero left at zero. For example,
                // 7.3 / 3 gives 3 segments and 2 joints.
                var countJoint = (int)Math.Ceiling(length / Gutter.SegLength);
                if (countJoint > 0)
                {
                    countJoint--;
                }
                // The joint fitting needs a selected joint and Joint.IsUse. The joint utilities
                // and accessories below are added without checking IsUse.
                if (GutterFittings.DbJoint != null && Configuration.Joint.IsUse)
                {
                    var gutterFitting = new ScsGcFitting();
                    gutterFitting.FittingType = ScsGutterFittingTypeEnum.JOINT;
                    gutterFitting.DbId = GutterFittings.DbJoint.DbId;
                    gutterFitting.SpecCount = countJoint;
                    dbObjects.Add(gutterFitting);
                }
                dbObjects.AddRange(DbUtilityUnit.GetUtilities(Configuration.Joint, countJoint));
                dbObjects.AddRange(DbGcMsAcceesoryWrp.GetAccesssories(GutterFittings.DbJointAcessories, countJoint));
            }

            
            return dbObjects;
        }

        public override Enum Image
        {
            // The icon is the same for every instance.
            get { return Galmeria.ObjectLib.WireCommon.Images.GcSystemGutter; }
        }
        #endregion
    }
}
