/*
 * Models a cable-tray mount-system configuration as a tree node whose children are plains, each
 * holding one gutter. The tree is rebuilt from the levels and plains of the assigned stand. It
 * turns lengths and post counts into specification objects for gutters, partitions, stand parts,
 * shelves, perforated-tape material and plain utilities. Assigning Stand clears and rebuilds the
 * children, unless the object is being deserialized. The converter rebuilds systems that still
 * hold a post child into this layout. It gives them a stand and moves the shelf's gutter and
 * configuration onto the first plain's gutter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;
using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;
using Galmeria.CAE;
using Galmeria.SCS.DbObjects;

namespace Galmeria.SCS
{
    [ItemSerializable]
    [DbConverter(typeof(DbGcMountSystemConverter))]
    [DataType(Text = "Конфигурации трасс лотков", Category = "Кабеленесущие системы\\Конфигурации КНС", ExceptApplication = new[]{ApplicationTypeEnum.Scs2ClientConnection, ApplicationTypeEnum.Scs2Viewer})]
    public class DbGcMountSystem : DbCanalMountSystem, IPropertyGridImageProvider
    {
        // Caches the last level picture and passes it back to the generator on the next call.
        private ImageSource _bitmapOnLevel;

        // Static, so the empty reference is shared by all instances, and a call to SetEmptyObject
        // on any instance replaces it for every one.
        private static IDbObject _dbEmptyRef;

        public DbGcMountSystem()
        {
            IsCategorized = true;
        }

        public override List<ContextMenuCommandItem> GetMenuItems(bool onlyImage)
        {
            return new List<ContextMenuCommandItem>();
        }

        public override ImageSource Bitmap
        {
            get { return ScsWireCommonModule.PictureGenarator.GeneratePicture(this, 0, null); }
        }

        public override ImageSource GetBitmapOnLevel(double baseLevel, bool mirror)
        {
            double baseLength;
            // The level is multiplied by 1000 before generation; for example 1.2 becomes 1200. The
            // out length is not used.
            _bitmapOnLevel = ScsWireCommonModule.PictureGenarator.GeneratePicture(this, baseLevel * 1000, mirror, out baseLength, _bitmapOnLevel);
            return _bitmapOnLevel;
        }

        public override bool HasBitmap
        {
            get { return true; }
        }

        public override void SetEmptyObject(IDbObject emptyObject)
        {
            _dbEmptyRef = emptyObject;
        }

        public static IDbObject EmptyObjRef
        {
            get { return _dbEmptyRef; }
        }
        
        public override void OnCreateInDb()
        {
            // Gives a new system one plain with layer 1 and number "1", holding one empty gutter,
            // so Plains and Gutters are never empty right after creation.
            DbGcSystemPlain plane = new DbGcSystemPlain();
            plane.LayerNumber = 1;
            plane.Number = "1";
            Children.Add(plane);

            DbGcSystemGutter gutter = new DbGcSystemGutter();
            plane.Children.Add(gutter);
        }

        private DbScsGutterUtilitySet _stand;
        [DataFieldParent(Text = "Конфигурация узла крепления", Category = "2. Структура")]
        [PropertyOrder(200)]
        public virtual DbScsGutterUtilitySet Stand
        {
            get { return _stand; }
            set
            {
                // Returning on the same value avoids clearing and rebuilding the children for a
                // no-op assignment.
                if (_stand == value)
                    return;

                _stand = value;

                OnTextChanged();

                // While deserializing, the children come from storage, so the structure is not
                // rebuilt and they are kept. Otherwise assigning null clears all children.
                if (IsDbSerialization)
                    return;
                
                CreateGutterStructure(value);
            }
        }

        private double _postDistance = 1.5;
        [DataFieldPrimitive(Text = "Рекомендуемая частота установки узлов крепления, м", Category = "2. Структура", DefaultValue = 1.5, Description = "Рекомендуемая частота установки узлов креплений при максимальной нагрузке")]
        [PropertyOrder(201)]
        public override double PostDistance
        {
            get { return _postDistance; }
            set
            {
                // Zero or negative values fall back to the default 1.5 instead of being rejected.
                if (value > 0)
                    _postDistance = value;
                else
                    _postDistance = 1.5;
            }
        }

        [DynamicPropertyFilter("ShowPostDistancePrp", "True", "Да")]
        [PropertyOrder(100)]
        [Property(Text = "Частота установки стоек, м", Category = "2. Технические параметры")]
        public double PostDistancePrp
        {
            get { return PostDistance; }
            set { PostDistance = value; }
        }
        
        [Property(Visible = false)]
        public bool ShowPostDistancePrp
        {
            get
            {
                // True only in the viewer and client-connection applications, which are the ones
                // the DataType attribute lists under ExceptApplication.
                if (CaeApplication.ApplicationType == ApplicationTypeEnum.Scs2Viewer)
                    return true;
                if (CaeApplication.ApplicationType == ApplicationTypeEnum.Scs2ClientConnection)
                    return true;

                return false;
            }
        }

        private void CreateGutterStructure(DbScsGutterUtilitySet knot)
        {
            // Clears every child, including any post or shelf children, before rebuilding.
            Children.Clear();

            if (knot == null)
                return;

            // Creates one plain per knot plain across all levels, each with one empty gutter. For
            // example, levels with 2 and 1 plains give 3 plains and 3 gutters. knot.Stand must be
            // non-null.
            List<DbGcKnotLevel> knotLevels = knot.Stand.Levels;
            foreach (DbGcKnotLevel knotLevel in knotLevels)
            {
                foreach (DbGcKnotPlain knotPlain in knotLevel.Plains)
                {
                    var plane = new DbGcSystemPlain();
                    plane.LayerNumber = knotLevel.Number;
                    plane.Number = knotPlain.Number;
                    Children.Add(plane);
                    var gutter = new DbGcSystemGutter();
                    plane.Children.Add(gutter);
                }
            }
        }

        public List<DbGcSystemPlain> Plains { get { return GetChildren<DbGcSystemPlain>(); } }

        public List<DbGcSystemGutter> Gutters
        {
            get
            {
                var gutters = new List<DbGcSystemGutter>();
                // Gathers gutters in plain order, so index 0 belongs to the first plain.
                foreach (DbGcSystemPlain plain in Plains)
                {
                    gutters.AddRange(plain.GetChildren<DbGcSystemGutter>());
                }
                return gutters;
            }
        }

        public override void SetCanal(object canal)
        {
            // With no stand, a new one is created and assigned through the setter, which rebuilds
            // the plains from its levels unless the object is being deserialized.
            if (Stand == null)
            {
                var stand = new DbScsGutterUtilitySet();
                stand.OnCreateInDb();
                Stand = stand;
            }

            if (Plains.Count > 0)
            {
                DbGcSystemGutter gutter = Plains[0].GetChild<DbGcSystemGutter>();
                // Only the first plain's gutter receives the canal; an object that is not a
                // DbScsGutterCanal assigns null.
                if (gutter != null)
                    gutter.Gutter = canal as DbScsGutterCanal;
            }
        }

        #region Реализация группирования полок по лоткам, мостикам

        public List<DbGcMsShelf> Shelfs
        {
            get { return GetChildren<DbGcMsShelf>(); }
        }

        public List<DbGcMsPost> Posts
        {
            get { return GetChildren<DbGcMsPost>(); }
        }

        public DbGcMsShelf Shelf
        {
            get { return GetChild<DbGcMsShelf>(); }
        }

        public DbGcMsPost Post
        {
            get { return GetChild<DbGcMsPost>(); }
        }

        #endregion

        public override void LinkToDb()
        {
            ScsWireCommonModule.GcDbAdaptorService.LinkToDbGc(this);

            foreach (DbGcSystemPlain plane in Plains)
            {
                plane.AutoSelect();
            }
        }

        public override List<IDbSpecificationObject> GetDbObjects(double length)
        {
            var specificationObjects = new List<IDbSpecificationObject>();
            specificationObjects.AddRange(GetGutters(length));
            return specificationObjects;
        }

        public override List<IDbSpecificationObject> GetPartitionDbObjects(string key, double length)
        {
            var specificationObjects = new List<IDbSpecificationObject>();

            // Each gutter whose label equals key contributes when it has a partition fitting and
            // length is positive, so gutters that share a label each add their own partition.
            foreach (DbGcSystemGutter systemGroove in Gutters)
            {
                var partition = systemGroove.GutterFittings != null ? systemGroove.GutterFittings.DbGutterPartition : null;
                var config = systemGroove.Configuration != null ? systemGroove.Configuration.GutterPartition : null;
                if (systemGroove.Label == key && partition!=null && length>0)
                {
                    // The partition itself is counted by length; only the accompanying utilities
                    // use the rounded count below.
                    var partitionObj = new ScsGutterPartition{DbId = partition.DbId, SpecCount = length};
                    specificationObjects.Add(partitionObj);

                    // METER rounds the length up, so 2.3 gives 3. SEGMENT counts whole partition
                    // pieces, so length 5 with PartitionLength 2 gives ceil(2.5) = 3. For other
                    // types, or a non-positive PartitionLength, the raw length is kept.
                    var partiotinCount = length;
                    if (config != null)
                    {
                        switch (config.ComplectType)
                        {
                            case DbGcStrightSegmentComplectType.METER:
                                partiotinCount = Math.Ceiling(length);
                                break;
                            case DbGcStrightSegmentComplectType.SEGMENT:
                                if(partition.PartitionLength>0)
                                    partiotinCount = Math.Ceiling(length / partition.PartitionLength);
                                break;
                        }

                        specificationObjects.AddRange(Acad.DbUtilityUnit.GetUtilities(systemGroove.Configuration.GutterPartition, partiotinCount));
                    }
                }
            }

            return specificationObjects;
        }

        public List<IDbSpecificationObject> GetPost(double count)
        {
            var specificationObjects = new List<IDbSpecificationObject>();

            if (Stand != null)
            {
                // Each stand part's SpecCount is multiplied by the post count on the object
                // returned by GetChildDbObjects.
                foreach (IDbSpecificationObject child in Stand.GetChildDbObjects())
                {
                    child.SpecCount *= count;

                    specificationObjects.Add(child);
                }
            }

            foreach (DbGcSystemPlain plain in Plains)
            {
                if (plain.DbShelfSelection != null)
                {
                    var shelf = new ScsGutterBolting();
                    shelf.DbId = plain.DbShelfSelection.DbId;

                    if (plain.DbShelfSelection.СanalBoltingType == ScsGutterBoltingTypeEnum.PROFILE)
                    {
                        // For a profile shelf, one shelf piece carries floor(ProfileLength /
                        // DbProfileLength) consoles. For example 3000 / 1000 gives 3, and 10 posts
                        // need ceil(10 / 3) = 4 pieces. A shelf shorter than one console, or one
                        // whose length is not positive, gives 0.
                        var shelfLength = plain.DbShelfSelection.ProfileLength;

                        if (shelfLength >= plain.DbProfileLength && shelfLength>0)
                        {
                            int consoleCount = (int)(shelfLength / plain.DbProfileLength);
                            shelf.SpecCount = Math.Ceiling(count / consoleCount);
                        }
                        else
                        {
                            shelf.SpecCount = 0;
                        }
                    }
                    else
                    {
                        shelf.SpecCount = count;
                    }
                    specificationObjects.Add(shelf);
                }
                else if (Stand != null && Stand.StandType == DbGcKnotStandType.PERFOTAPE && Stand.Stand.Material != null)
                {
                    var material = new CaeMaterialUtility();
                    material.DbId = Stand.Stand.Material.DbId;
                    material.SpecCount = plain.WidthSelection*count/1000;
                    specificationObjects.Add(material);
                }
                // The plain's own utilities are added for every plain, scaled by the post count,
                // whichever branch ran above.
                specificationObjects.AddRange(DbUtilityUnit.GetUtilities(plain, count));
            }

            return specificationObjects;
        }

        private List<IDbSpecificationObject> GetGutters(double length)
        {
            var specificationObjects = new List<IDbSpecificationObject>();

            foreach (DbGcSystemGutter gutter in Gutters)
            {
                specificationObjects.AddRange(gutter.ChildDbObjects(length));
            }

            return specificationObjects;
        }
        
        ImageSource IPropertyGridImageProvider.PropertyGridImage
        {
            get { return Bitmap; }
        }

        string IPropertyGridImageProvider.PropertyGridImagePath
        {
            get { return string.Empty; }
        }

        public DbGcSystemGutter GetGutter(string gutterLabel)
        {
            foreach (DbGcSystemGutter gutter in Gutters)
            {
                if (gutter.Label == gutterLabel)
                    return gutter;
            }
            return null;
        }
    }

    public class DbGcMountSystemConverter : IDbConverter
    {
        public void Convert(IDataTypedSource dataTypedSource)
        {
            DbScsGutterUtilitySet stand = null;
            foreach (IDataObject dataObject in dataTypedSource.DataObjects)
            {
                // Post and shelf are read before Children.Clear(), since clearing removes them
                // from the system.
                var system = dataObject.Object as DbGcMountSystem;
                if (system.Post != null)
                {
                    var post = system.Post;
                    var shelf = system.Shelf;
                    system.Children.Clear();
                    if (post.Post == null)
                    {
                        // Posts with no post reference all share one stand. It is created lazily
                        // on first need and reused for the rest of this conversion.
                        if (stand == null)
                        {
                            var standSource = dataTypedSource.DataSource.DataTypedSources[typeof(DbScsGutterUtilitySet)];
                            var standDataObject = standSource.AddNewDataObject();
                            stand = standDataObject.Object as DbScsGutterUtilitySet;
                        }
                        // Assigning Stand through the setter rebuilds the plains from the stand,
                        // unless the object is being deserialized.
                        system.Stand = stand;
                    }
                    else
                        system.Stand = post.Post;

                    var planes = system.Plains;
                    // The system is saved only when the rebuilt structure has at least one plain;
                    // otherwise the changes stay in memory unsaved.
                    if (planes.Count > 0)
                    {
                        var plane = planes[0];
                        if (shelf != null && shelf.Gutter != null)
                        {
                            var gutter = plane.GetChild<DbGcSystemGutter>();
                            // The shelf's gutter configuration and gutter move onto the first
                            // plain's gutter, matching how SetCanal fills that same gutter.
                            gutter.Configuration = shelf.Gutter.GutterConfig;
                            gutter.Gutter = shelf.Gutter.Gutter;
                        }

                        dataObject.SaveObject(system);
                    }
                }
            }
        }

        /// <summary>
        /// Уровень приоритетности выполнения конвертора
        /// </summary>
        public int PriorityLevel
        {
            get { return 2; }
        }
    }
}
