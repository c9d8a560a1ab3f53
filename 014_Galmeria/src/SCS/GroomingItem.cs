/*
 * Builds and runs a cable-layout tree for one trace canal, with the room inside a tube, cable or
 * gutter canal as the root's space children. The Canal setter rebuilds those spaces from the
 * canal's database objects. AddCables first calls ResetGrooming, which queues the spaces (or their
 * volumes) in _spaceList. It then places cables in two passes, pinned cables first and the rest in
 * queue order, and sends overflow to NoneSpace. FinalizeGrooming sums the areas into WorkS, UsedS,
 * AllowedS and the fill coefficient, and writes them back to the canal. It then aligns the parent
 * segment's CanalSpaces with the children by index and sets the separator counts.
 */
namespace Galmeria.SCS
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    using Galmeria.Acad;
    using Galmeria.CAE;
    using Galmeria.Design;
    using Galmeria.ObjectLib.WireCommon;
    using Galmeria.Reflection;
    using Galmeria.SCS.DbObjects;
    using Galmeria.Studio;
    using Galmeria.Studio.Tree;
    using Galmeria.Utils;

    /// <summary>
    /// Кабельные объемы
    /// </summary>
    public class GroomingItem : ItemComposite, IGroomingItemProvider
    {
        /// <summary>
        /// Канал-контейнер для кабельных объемов
        /// </summary>
        private ScsCanal _canal;
        /// <summary>
        /// Считается из списка занятых площадей и Занятой площади пространств объема. 
        /// </summary>
        private double _fillCoef;

        /// <summary>
        /// Посчитанная занятая площадь по объемам
        /// </summary>
        private double _usedS;

        /// <summary>
        /// Посчитанная полная площадь в канале. 
        /// </summary>
        private double _workS;

        /// <summary>
        /// Разрешенная площадь с учетом поправочного коэффициента
        /// </summary>
        private double _allowedS;

        /// <summary>
        /// Неопределенное пространство
        /// </summary>
        private GroomingSpaceItem _noneSpace;

        /// <summary>
        /// Текущее пространство
        /// </summary>
        private GroomingSpaceItem _curSpace;

        /// <summary>
        /// Список объемов
        /// </summary>
        private List<GroomingSpaceItem> _spaceList;

        /// <summary>
        /// Список кабелей, размещенных в объемах на схеме
        /// </summary>
        private readonly List<ScsSegmentCable> _groomedCables = new List<ScsSegmentCable>();

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="canal"></param>
        public GroomingItem(ScsCanal canal)
        {
            // The Canal assignment is what builds the space children, so the canal must exist
            // before anything else reads the children.
            Image = Galmeria.ObjectLib.WireCommon.Images.CanalMountSystem;
            Text = "Кабельные объемы КНС";
            Canal = canal;
            IsCategorized = true;
        }


        /// <summary>
        /// Канал для размещения
        /// </summary>
        public ScsCanal Canal
        {
            get
            {
                return _canal;
            }
            set
            {
                // Every assignment throws the old spaces away, so any cable placement held in them
                // is lost. AddCables has to run again afterwards.
                Children.Clear();
                _canal = value;

                // A null canal or a NONE canal type leaves the item with no spaces at all.
                // FinalizeGrooming then finds WorkS equal to 0 and reports a fill of 0.
                if (_canal == null || _canal.CanalType == ScsCanalTypeEnum.NONE)
                {
                    return;
                }
                
                if (_canal is ScsTubeCanal)
                {
                    ScsTubeCanal tubeCanal = _canal as ScsTubeCanal;
                    // With auto-count on, the count is forced back to 1 before building. More
                    // tubes are added later, one at a time, through NoneSpace when the last tube
                    // already has children.
                    if (_canal.AutoCanalCount)
                    {
                        _canal.CanalCount = 1;
                    }
                    // Builds one circular space per tube. For example, CanalCount 3 with
                    // auto-count off gives three identical tube spaces.
                    for (int i = 0; i < tubeCanal.CanalCount; i++)
                    {
                        AddTubeSpace(tubeCanal);
                    }
                    return;
                }

                if (_canal is ScsCabelCanal)
                {
                    ScsCabelCanal cableCanal = _canal as ScsCabelCanal;
                    if (_canal.AutoCanalCount)
                    {
                        _canal.CanalCount = 1;
                    }
                    for (int i = 0; i < cableCanal.CanalCount; i++)
                    {
                        AddCableSpace(cableCanal);
                    }                    
                    return;
                }

                if (_canal is ScsGutterCanal)
                {
                    ScsGutterCanal gutterCanal = _canal as ScsGutterCanal;
                    // A gutter system gives one rectangular space per gutter on each plain, and at
                    // most one linear shelf space per plain. The gutter branch never resets
                    // CanalCount.
                    foreach (DbGcSystemPlain plain in gutterCanal.Db.Plains)
                    {                        
                        // stepY adds up the full GutterDepth of the plain's gutters. The shelf
                        // check and the shelf width below both use it.
                        var stepY = 0.0;
                        foreach (DbGcSystemGutter dbGutter in plain.Gutters)
                        {
                            GroomingSpaceItem item = new GroomingSpaceItem(GroomingSpaceTypeEnum.RECT);

                            item.IsRealSpaceItem = true;
                            item.PlainName = plain.Label;
                            item.SpaceName = "Лоток";
                            item.W = item.H = 0;
                            DbScsGutterCanal gutter = dbGutter.Gutter;
                            // A plain entry with no linked database gutter gets no space: the item
                            // is built but only added inside this branch, so it adds no depth
                            // either.
                            if (gutter != null)
                            {
                                item.SpaceName = string.Format("{0}: ({1})", dbGutter.Label, gutter.DbName);
                                item.SpaceLabel = dbGutter.Label;
                                item.W = gutter.GutterUsefullDepth;
                                item.H = gutter.GutterUsefullHeight;
                                item.MaxSpace = ScsGutterCanal.FillSaveCoef;
                                // Usable depth and height set the space size, but the full depth
                                // is what eats into the plain's width.
                                stepY += gutter.GutterDepth;
                                Children.Add(item);
                            }                            
                        }

                        // AutoSelect runs before WidthSelection is read, so the shelf test uses
                        // the width it picks.
                        plain.AutoSelect();
                        // A shelf is added only when the gutters take up less than 90% of the
                        // selected width. Example: width 600 with gutters 200 and 150 gives stepY
                        // 350; 540 > 350, so a 250 mm shelf is added with label "<plain>-П".
                        if (plain.WidthSelection*0.9 > stepY && IsAllowShelfGroom())
                        {
                            GroomingSpaceItem shelfItem = new GroomingSpaceItem(GroomingSpaceTypeEnum.LINEAR);

                            shelfItem.PlainName = plain.Label;
                            shelfItem.SpaceName = string.Format("{0}: Полка {1}мм ", plain.Label,
                                                                plain.WidthSelection - stepY);
                            shelfItem.SpaceLabel = plain.Label + "-П";
                            shelfItem.W = plain.WidthSelection - stepY;
                            shelfItem.MaxSpace = ScsGutterCanal.FillSaveCoef;
                            Children.Add(shelfItem);
                        }
                    }

                }
                               
            }
        }

        /// <summary>
        /// Разрешено использование полок для коробов
        /// </summary>
        /// <returns></returns>
        private bool IsAllowShelfGroom()
        {
            // Shelf spaces are turned off in the MECHANICAL and ProServer application types and
            // allowed in every other type.
            switch (CaeApplication.ApplicationType)
            {
                case ApplicationTypeEnum.MECHANICAL:
                case ApplicationTypeEnum.ProServer:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Добавить пространство для цилиндрического канала
        /// </summary>
        /// <param name="tubeCanal"></param>
        /// <returns></returns>
        private GroomingSpaceItem AddTubeSpace(ScsTubeCanal tubeCanal)
        {
            // The new tube space is appended as the last child and also returned. NoneSpace
            // depends on that when it grows the tube count.
            GroomingSpaceItem item = new GroomingSpaceItem(GroomingSpaceTypeEnum.CIRCLE);
            DbScsTubeCanal tube = tubeCanal.Db.TubeCanal;
            item.SpaceName = "Труба";
            // Without a database tube the space keeps diameter 0 and the name "Труба", and
            // MaxSpace is left unset.
            item.D = 0;
            if (tube != null)
            {
                // The per-space cable limit is copied only when the canal restricts by number.
                // Otherwise RestrictCablesCount on the space is left at its default.
                if (tubeCanal.RestrictCablesType == ScsRestrictionCablesInCanalEnum.BY_NUMBER)
                {
                    item.RestrictCablesCount = tubeCanal.RestrictCablesCount;
                }
                item.SpaceName = tube.DbName;
                item.D = tube.InternalDiameter;
                item.MaxSpace = ScsTubeCanal.FillSaveCoef;
            }
            Children.Add(item);
            return item;
        }

        /// <summary>
        /// Добавить пространство для кабельного канала
        /// </summary>
        /// <param name="cableCanal"></param>
        /// <returns></returns>
        private GroomingSpaceItem AddCableSpace(ScsCabelCanal cableCanal)
        {

            // Works like AddTubeSpace but makes a rectangle from the database width and depth. It
            // also marks the space as real, so CalculateSeparators counts separators for it.
            DbScsCabelCanal cable = cableCanal.Db.CableCanal;
            
            GroomingSpaceItem item = new GroomingSpaceItem(GroomingSpaceTypeEnum.RECT);
            // Tube and shelf spaces never set this flag, so their SeparatorCount always comes out
            // 0.
            item.IsRealSpaceItem = true;
            item.SpaceName = "Короб";
            item.W = item.H = 0;
            if (cable != null)
            {
                if (cableCanal.RestrictCablesType == ScsRestrictionCablesInCanalEnum.BY_NUMBER)
                {
                   item.RestrictCablesCount = cableCanal.RestrictCablesCount;
                }
                item.SpaceName = cable.DbName;
                item.W = cable.CabelWidth;
                item.H = cable.CabelDepth;
                item.MaxSpace = ScsCabelCanal.FillSaveCoef;
            }
            Children.Add(item);
            return item;
        }

        /// <summary>
        /// Заполнение корректно
        /// </summary>
        public bool IsCorrect { get; set; }

        /// <summary>
        /// Привязка к объекту БД
        /// </summary>
        [PropertyOrder(100)]
        [Property(Text = "Привязка к БД", Category = "1. Конфигурация КНС", EditorType = typeof(SelectObjectEditor))]
        public DbCanalMountSystem CanalMountSystem
        {
            // Reads straight from the canal, so Canal must not be null when the property grid
            // reads this value.
            get { return Canal.Db; }
            set
            {
                // Null and the current link are both ignored, so picking the same mount system
                // again does not raise IsStructChanged.
                if (value == null)
                {
                    return;
                }
                if (value == Canal.Db)
                {
                    return;
                }
                // The static LinkService must be assigned before this setter runs. This class
                // never assigns it.
                LinkService.SetMountSystem(value, Canal);
                IsStructChanged = true;
            }
        }

        /// <summary>
        /// Метод раскладки
        /// </summary>
        [DynamicPropertyFilter("ShowGroomingMethodPrp", "True")]
        [PropertyOrder(101)]
        [Property(Text = "Метод раскладки", Category = "1. Конфигурация КНС")]
        public GroomingMethodEnum GroomingMethod
        {
            get
            {
                // Outside the CAE application this getter always returns NOT_SET. That turns off
                // PUE grouping in AddCables whatever the canal holds.
                if (CaeApplication.ApplicationType != ApplicationTypeEnum.CAE)
                {
                    return GroomingMethodEnum.NOT_SET;
                }
                return Canal.GroomingMethod;
            }
            set
            {
                // The setter writes the method through to the canal even where the getter would
                // hide it.
                Canal.GroomingMethod = value;
                IsStructChanged = true;
            }
        }

        [Property(Visible = false)]
        public bool ShowGroomingMethodPrp
        {
            // The DynamicPropertyFilter on GroomingMethod names this property, so that property is
            // shown only in the CAE application.
            get { return (CaeApplication.ApplicationType == ApplicationTypeEnum.CAE); }
        }

        /// <summary>
        /// Число каналов
        /// </summary>
        [Property(Text = "Количество каналов", Category = "1. Конфигурация КНС")]
        [PropertyOrder(102)]
        public int CanalCount
        {
            get
            {
                return Canal.CanalCount;
            }
            set
            {
                // Typing a count by hand turns auto-count off. Otherwise the Canal setter would
                // reset the count to 1 on the next rebuild.
                Canal.CanalCount = value;
                Canal.AutoCanalCount = false;
                IsStructChanged = true;
            }
        }

        /// <summary>
        /// Авто-подбор числа каналов
        /// </summary>
        [PropertyOrder(103)]
        [Property(Text = "Автоматический подбор числа каналов", Category = "1. Конфигурация КНС")]
        public bool AutoCanalCount
        {
            get
            {
                return Canal.AutoCanalCount;
            }
            set
            {
                Canal.AutoCanalCount = value;
                IsStructChanged = true;
            }
        }

        /// <summary>
        /// Разрешается лсежать не более заданного числа кабелей
        /// </summary>
        [PropertyOrder(104)]
        [Property(Text = "Ограничение кабелей в канале", Category = "1. Конфигурация КНС")]
        [DynamicPropertyFilter("CanalType", new[] { "CABLE", "TUBE" })]
        public ScsRestrictionCablesInCanalEnum RestrictCablesType
        {
            get { return Canal.RestrictCablesType; }
            set
            {
                Canal.RestrictCablesType = value;
                // Changing the restriction mode resets the canal count to 1. Only the flag is set
                // here; the spaces are not rebuilt.
                Canal.CanalCount = 1;
                IsStructChanged = true;
            }
        }

        /// <summary>
        /// Число кабелей не более
        /// </summary>
        [PropertyOrder(105)]
        [Property(Text = "Число кабелей не более", Category = "1. Конфигурация КНС")]
        [DynamicPropertyFilter("CanalType", new[] { "CABLE", "TUBE" })]
        [DynamicPropertyFilter("RestrictCablesType", "BY_NUMBER")]
        public int RestrictCablesCount
        {
            get { return Canal.RestrictCablesCount; }
            set
            {
                Canal.RestrictCablesCount = value;
                // Changing the limit also resets the count to 1, in the same way as the
                // restriction mode.
                Canal.CanalCount = 1;
                IsStructChanged = true;
            }
        }

        /// <summary>
        /// Тип канала
        /// </summary>
        [Property(Visible = false)]
        public ScsCanalTypeEnum CanalType
        {
            get { return Canal.CanalType; }
        }

        /// <summary>
        /// Интерфейс доступа к объекта БД в Канале
        /// </summary>
        public static IScsCanalDbLinkService LinkService { get; set; }

        /// <summary>
        /// Были изменения в параметрах трассы/канала
        /// </summary>
        public bool IsStructChanged { get; set; }

        #region Свойства

        /// <summary>
        /// Позвать диалог выбора объекта БД
        /// </summary>
        /// <returns></returns>
        public DbCanalMountSystem SelectCanalMountSystem()
        {
            // Opens the database selection dialog for mount systems. The result is null when the
            // selection is not a DbCanalMountSystem.
            var ins = Acad.ToolwareModule.DatabaseProxy;
            return ins.SelectDbObject(typeof (DbCanalMountSystem)) as DbCanalMountSystem;
        }

        /// <summary>
        /// Сбросить значения Грунпировки
        /// </summary>
        public void ResetGrooming()
        {
            // Clears all placement state so AddCables starts fresh. This method must run before
            // GetCurSpace, which needs _spaceList to be non-null.
            _curSpace = null;
            _spaceList = null;
            // Clearing the cached overflow space means the next read of NoneSpace creates a new
            // one, or adds another tube or duct.
            NoneSpace = null;
            GroommedCables.Clear();
            _spaceList = new List<GroomingSpaceItem>();
            // EMPTY overflow spaces from an earlier run are removed from the children. Every other
            // space is emptied of cables and queued.
            foreach (var item in GetChildren<GroomingSpaceItem>())
            {
                // After removal, the EMPTY space is also left out of _spaceList, so the queue
                // never hands out an overflow space.
                if (item.SpaceType == GroomingSpaceTypeEnum.EMPTY)
                {
                    Children.Remove(item);
                    continue;
                }
                item.ResetCables();
                // A space split into volumes is replaced in the queue by its volumes, in child
                // order. Example: a duct with volumes A and B queues A and B, not the duct.
                var volList = item.GetChildren<GroomingVolumeItem>();
                if (volList.Count > 0)
                {
                    foreach (var volItem in volList)
                    {
                        _spaceList.Add(volItem);                        
                    }
                    continue;
                }
                _spaceList.Add(item);
            }            
            // CordN is counted again from zero by the second pass of AddCables.
            CordN = 0;
        }

        /// <summary>
        /// Установить текущую группу кабелей по ПУЭ
        /// </summary>
        /// <param name="groupId"></param>
        private void SetCurrentPueGroup(PueCableGroupEnum  groupId)
        {
            // Rebuilds the queue with only the volumes that match one PUE group, one or none per
            // space. Because _curSpace is cleared, filling restarts at the first matching volume.
            _spaceList = new List<GroomingSpaceItem>();
            _curSpace = null;
            foreach (var item in GetChildren<GroomingSpaceItem>())
            {
                // A space with no volume for this group is skipped. If no space has one,
                // GetCurSpace goes straight to NoneSpace.
                var vol = item.GetVolumeByPue(groupId);
                if (vol!=null)
                {
                    _spaceList.Add(vol);
                } 
            }
        }

        /// <summary>
        /// Используется ли раскладка Pue
        /// </summary>
        /// <param name="numOfGroups"></param>
        /// <returns></returns>
        private GroomingMethodEnum DoGroomingByPue(int numOfGroups)
        {
            // A single cable group, or none, never triggers PUE layout, whatever the setting.
            if (numOfGroups <= 1)
            {
                return GroomingMethodEnum.NOT_SET;
            }
            return GroomingMethod;
        }

        /// <summary>
        /// Добавить список кабелей в раскладку
        /// </summary>
        public void AddCables(List<GroomingCableGroup> cableGroups)
        {         
            //Фиксированные кабели
            ResetGrooming();
            // First pass: cables with a VolumeLabel go into the space whose SpaceLabel matches.
            // Cables that are unlabelled, unmatched or have a zero count are left for the second
            // pass.
            foreach (GroomingCableGroup attGroup in cableGroups)
            {
                PueCableGroupEnum groupId = PueCableGroupEnum.G_16;
                string pueLabel = string.Empty;
                // In PUE mode each group maps to its PUE group, and pueLabel carries that group's
                // string value into the spaces. The default G_16 is used only as a placeholder
                // when PUE is off.
                if (DoGroomingByPue(cableGroups.Count) == GroomingMethodEnum.PUE)
                {
                    groupId = GroomingGroups.GetPueCableGroup(attGroup.GroupName);
                    SetCurrentPueGroup(groupId);
                    pueLabel = Galmeria.Reflection.EnumManager.GetStringValue(typeof(PueCableGroupEnum), groupId);
                }
                
                foreach (ScsSegmentCable cable in attGroup.Cables)
                {
                    if (cable.CableCount <= 0)
                    {
                        continue;
                    }
                    cable.IsVolumeAttached = false;
                    if (string.IsNullOrEmpty(cable.VolumeLabel))
                    {
                        continue;
                    }
                    // The label is matched against SpaceLabel on the direct space children only,
                    // never on volumes. A missing match leaves IsVolumeAttached false.
                    GroomingSpaceItem spaceItem = GetSpaceItem(cable.VolumeLabel);
                    if (spaceItem == null)
                    {
                        continue;
                    }
                    // In PUE mode the labelled space is narrowed to its volume for the cable's
                    // group. A space with no such volume sends the cable to NoneSpace.
                    if (DoGroomingByPue(cableGroups.Count) == GroomingMethodEnum.PUE)
                    {
                        spaceItem = spaceItem.GetVolumeByPue(groupId);
                    }
                    if (spaceItem == null)
                    {
                        spaceItem = NoneSpace;
                    }
                    int cableCount = cable.CableCount;
                    // AddCables on the space returns how many cables did not fit. Example: 5
                    // cables into room for 3 returns 2, and those 2 go to NoneSpace.
                    cableCount = spaceItem.AddCables(cable, cableCount, pueLabel);
                    if (cableCount > 0)
                    {
                        spaceItem = NoneSpace;
                        spaceItem.AddCables(cable, cableCount, pueLabel);
                    }
                    cable.IsVolumeAttached = true;
                    // The check uses the space that took the last cables. Cables that spilled into
                    // an EMPTY overflow space are therefore not listed in GroommedCables.
                    if (spaceItem != null && spaceItem.SpaceType != GroomingSpaceTypeEnum.EMPTY)
                    {
                        GroommedCables.Add(cable);
                    }
                }
            }

            //Кабели без объемов или переполненные объемы
            foreach (GroomingCableGroup attGroup in cableGroups)
            {
                // Second pass: every cable not pinned in the first pass fills the queue in order.
                // When PUE is off, the queue and the current space carry over from one group to
                // the next.
                string pueLabel = string.Empty;
                if (DoGroomingByPue(cableGroups.Count) == GroomingMethodEnum.PUE)
                {
                    PueCableGroupEnum groupId = GroomingGroups.GetPueCableGroup(attGroup.GroupName);
                    SetCurrentPueGroup(groupId);
                    pueLabel = Galmeria.Reflection.EnumManager.GetStringValue(typeof(PueCableGroupEnum), groupId);
                }

                foreach (ScsSegmentCable cable in attGroup.Cables)
                {
                    // Cables placed by label in the first pass are skipped here, so no cable is
                    // added twice.
                    if (cable.CableCount <= 0 || cable.IsVolumeAttached)
                    {
                        continue;
                    }
                    // Only cables placed in this pass are added to CordN.
                    CordN += cable.CableCount;
                    // GetCurSpace keeps handing out the same space until an overflow clears
                    // _curSpace. The next call then takes the next queued space, or NoneSpace once
                    // the queue is empty.
                    GroomingSpaceItem spaceItem = GetCurSpace();
                    int cableCount = cable.CableCount;
                    // The loop continues as long as a space returns cables it could not take.
                    // Example: 10 cables with room for 6 and then 4 fill two spaces in two rounds.
                    do
                    {
                        cableCount = spaceItem.AddCables(cable, cableCount, pueLabel);
                        if (cableCount <= 0)
                        {
                            // Inside a do-while, continue jumps to the loop condition. With
                            // cableCount at 0 or below, that ends the loop.
                            continue;
                        }
                        _curSpace = null;
                        spaceItem = GetCurSpace();
                    } while (cableCount > 0);

                    // The cable is listed only when its last part went into a real space, not into
                    // an EMPTY overflow space.
                    if (_curSpace != null && _curSpace.SpaceType != GroomingSpaceTypeEnum.EMPTY)
                    {
                        GroommedCables.Add(cable);
                    }
                }
            }
            FinalizeGrooming();
        }

        /// <summary>
        /// Рассчитали и добавили кабели
        /// </summary>
        public void FinalizeGrooming()
        {
            // The totals are rebuilt from zero on each call, so calling again without new cables
            // gives the same figures.
            WorkS = 0.0;
            UsedS = 0.0;
            AllowedS = 0.0;
            double emptyS = 0;
            // IsFillOk starts true and is cleared if any space is an EMPTY overflow space or is
            // filled past 100%.
            IsFillOk = true;
            foreach (GroomingSpaceItem item in GetChildren<GroomingSpaceItem>())
            {
                item.FinalizeGrooming();
                switch (item.SpaceType)
                {
                    case GroomingSpaceTypeEnum.RECT:
                    case GroomingSpaceTypeEnum.CIRCLE:
                        WorkS += item.SpaceS;
                        UsedS += item.UsedSpace;
                        // The allowed area is the space area times its MaxSpace percentage.
                        // Example: 2000 mm² at 40 gives 800 mm².
                        AllowedS += item.SpaceS * item.MaxSpace / 100;
                        break;
                    case GroomingSpaceTypeEnum.LINEAR:
                        WorkS += item.SpaceS;
                        UsedS += item.UsedSpace;
                        AllowedS += item.SpaceS * item.MaxSpace / 100;
                        break;
                    // Overflow area is kept apart in emptyS so it does not add to WorkS or
                    // AllowedS.
                    case GroomingSpaceTypeEnum.EMPTY:
                        {
                            emptyS += item.UsedSpace;
                        }
                        break;
                    default:
                        // A space type outside the four handled cases stops the whole calculation
                        // with an exception.
                        throw new ArgumentOutOfRangeException();
                }
                // Any overflow space, even one holding nothing, marks the fill as not OK.
                if (item.SpaceType == GroomingSpaceTypeEnum.EMPTY || item.FillCoef > 100)
                {
                    IsFillOk = false;
                }
            }
            // Overflow cables are still counted as used area, so CordS on the canal includes them.
            if (emptyS > 0)
            {
                UsedS += emptyS;
            }

            _fillCoef = 0.0;
            if (WorkS > 0)
            {
                if (emptyS > 0)
                {
                    // With overflow, the fill is computed from the working area plus the overflow
                    // area, not from UsedS. Example: WorkS 1000 and emptyS 200 give 120%.
                    _fillCoef = (WorkS + emptyS)/WorkS*100;
                }
                else
                {
                    // Without overflow the fill is used over working area. Example: 450 over 1000
                    // gives 45.
                    _fillCoef = UsedS/WorkS*100;
                }                
            }

            // The rounded value is what Text shows and what is compared with Canal.Filling.
            _fillCoef = Math.Round(_fillCoef, 2);
            bool isModified = false;
            // Each canal value is written only when it differs, and Modify is called once at the
            // end. An unchanged layout therefore does not mark the canal as modified.
            if (Canal.CordS != UsedS)
            {
                Canal.CordS = UsedS;
                isModified = true;
            }
            if (Canal.CordN != CordN)
            {
                Canal.CordN = CordN;
                isModified = true;
            }
            if (Canal.Filling != FillCoef)
            {
                Canal.Filling = FillCoef;
                isModified = true;
            }
            if (isModified)
            {
                Canal.Modify();
            }

            // Green means every space is within 100% and no overflow space exists. Anything else
            // shows dark red.
            if (IsFillOk)
            {
                TextColor = CwColors.Green;
            }
            else
            {
                TextColor = CwColors.DarkRed;
            }

            // The separator step runs after the totals, and the text events fire last so that the
            // displayed percentage is current.
            CalculateSeparators();
            OnTextChanged();
            OnTextColorChanged();
        }

        /// <summary>
        /// Посчитать число разделителей и записать в промежуток
        /// </summary>
        private void CalculateSeparators()
        {
            // The segment's CanalSpaces list is first grown or trimmed to the number of space
            // children, so the loop below can pair them by index.
            CreateCanalSpaces();

            IScsWireTraceSegment segment = Canal.ParentObject as IScsWireTraceSegment;
            if (segment == null)
            {
                return;
            }
            List<GroomingSpaceItem> spaces = GetChildren<GroomingSpaceItem>();
            List<ScsCanalSpace> canalSpaces = segment.CanalSpaces;
            // Pairing is by position, so the order of the children must match the order of the
            // segment's canal spaces.
            if (canalSpaces.Count != spaces.Count)
            {
                throw new Exception("Не совпадает число каналов в структуре и трассе для записи данных");
            }
            // Each canal space gets GetData from the space at the same index. Its separator count
            // is then set from the number of volumes.
            for (int i = 0; i < canalSpaces.Count; i++)
            {
                canalSpaces[i].GetData(spaces[i]);
                int separatorCount = 0;
                // A real space split into n volumes needs n − 1 separators. Example: 3 volumes
                // give 2, while 0 or 1 volume gives 0.
                if (spaces[i].IsRealSpaceItem)
                {
                    int volCount = spaces[i].GetChildren<GroomingVolumeItem>().Count;
                    if (volCount > 1)
                    {
                        separatorCount = volCount - 1;
                    }
                }
                if (separatorCount != canalSpaces[i].SeparatorCount)
                {
                    canalSpaces[i].SeparatorCount = separatorCount;
                }
            }
            // The parent segment is marked modified even when no separator count changed.
            Canal.ParentObject.Modify();


        }

        /// <summary>
        /// Сохранить пространства их состояния объема
        /// </summary>
        public void SaveSpacesProperties()
        {
            // Aligns the segment's canal spaces with the children first. Without a parent segment
            // nothing is saved.
            CreateCanalSpaces();
            IScsWireTraceSegment segment = Canal.ParentObject as IScsWireTraceSegment;
            if (segment == null)
            {
                return;
            }
            List<GroomingSpaceItem> spaces = GetChildren<GroomingSpaceItem>();
            List<ScsCanalSpace> canalSpaces = segment.CanalSpaces;
            if (canalSpaces.Count != spaces.Count)
            {
                throw new Exception("Не совпадает число каналов в структуре и трассе для записи данных");
            }
            for (int i = 0; i < canalSpaces.Count; i++)
            {
                // Each canal space gets SetData from the space at the same index, the same call
                // CreateCanalSpaces uses to fill new canal spaces.
                canalSpaces[i].SetData(spaces[i]);
            }
            Canal.ParentObject.Modify();
        }

        /// <summary>
        /// Создать канальйные пространства
        /// </summary>
        private void CreateCanalSpaces()
        {
            // Brings segment.CanalSpaces to the same length as the space children. When a segment
            // exists, both public callers rely on the counts matching.
            IScsWireTraceSegment segment = Canal.ParentObject as IScsWireTraceSegment;
            if (segment == null)
            {
                return;
            }
            List<GroomingSpaceItem> spaces = GetChildren<GroomingSpaceItem>();
            List<ScsCanalSpace> canalSpaces = segment.CanalSpaces;
            // New canal spaces are filled from the space at the index they will take. Example: 2
            // canal spaces and 4 spaces adds entries 2 and 3 from spaces[2] and spaces[3].
            while (canalSpaces.Count < spaces.Count)
            {
                ScsCanalSpace canalSpace = new ScsCanalSpace();
                canalSpace.SetData(spaces[canalSpaces.Count]);
                canalSpaces.Add(canalSpace);
                Canal.ParentObject.Modify();
            }
            // Extra canal spaces are cut from the end, so the leading entries keep their data.
            while (canalSpaces.Count > spaces.Count)
            {
                canalSpaces.RemoveAt(canalSpaces.Count - 1);
            }
            if (canalSpaces.Count != spaces.Count)
            {
                throw new Exception("Не совпадает число каналов в структуре и трассе для записи данных");   
            }
        }

        /// <summary>
        /// Заполнение объемов кабелями соблюдают требования
        /// </summary>
        public bool IsFillOk { get; set; }

        /// <summary>
        /// Текст для отображения
        /// </summary>
        public override string Text
        {
            get
            {
                // The display text is always made from FillCoef, so it stays at 0% until
                // FinalizeGrooming has run.
                return string.Format("Трасса [Заполнение {0}%]", FillCoef);
            }
        }

        /// <summary>
        /// Число размещенных в канале кабелей
        /// </summary>
        public int CordN { get; set; }

        /// <summary>
        /// Заполнение канала, %
        /// </summary>
        [Property(Text = "Фактическое Заполнение, %", Category = "2. Заполнение")]
        [PropertyOrder(100)]
        public double FillCoef
        {
            get
            {
                return _fillCoef;
            }
        }

        /// <summary>
        /// Заполнение канала, %
        /// </summary>
        [Property(Text = "Допустимое заполнение, %", Category = "2. Заполнение")]
        [PropertyOrder(101)]
        public double MaxFillCoef
        {
            get
            {
                if (WorkS > 0)
                {
                    // The allowed fill is AllowedS over WorkS. Example: 800 over 2000 gives 40.
                    return Math.Round(AllowedS/WorkS*100, 2);
                }
                // With no working area, for example no spaces or only overflow, the allowed fill
                // shows as 100.
                return 100;
            }
        }

        /// <summary>
        /// Занятый объем, мм^2
        /// </summary>
        public double UsedS
        {
            get { return _usedS; }
            set { _usedS = value; }
        }

        /// <summary>
        /// Занятый объем, мм^2
        /// </summary>
        [PropertyOrder(102)]
        [Property(Text = "Занятый объем, мм^2", Category = "2. Заполнение", ReadOnly = true)]
        public double UsedSPrp
        {
            get { return Math.Round(UsedS, 2); }
        }

        /// <summary>
        /// Полный объем, мм^2
        /// </summary>
        public double WorkS
        {
            get { return _workS; }
            set { _workS = value; }
        }

        /// <summary>
        /// Полный объем, мм^2
        /// </summary>
        [PropertyOrder(103)]
        [Property(Text = "Полный объем, мм^2", Category = "2. Заполнение", ReadOnly = true)]
        public double WorkSPrp
        {
            get { return Math.Round(WorkS, 2); }
        }

        /// <summary>
        /// Разрешенная площадь с учетом поправочного коэффициента
        /// </summary>
        public double AllowedS
        {
            get { return _allowedS; }
            set { _allowedS = value; }
        }

        [Property(Text = "Доступный объем, мм^2", Category = "2. Заполнение", ReadOnly = true)]
        [PropertyOrder(104)]
        public double AllowedSPrp
        {
            get
            {
                return Math.Round(AllowedS, 2);
            }
        }

        /// <summary>
        /// Текущий объем расчетов
        /// </summary>
        private GroomingSpaceItem GetCurSpace()
        {
            // Hands out the same current space until AddCables clears it. It then takes the next
            // entry from the front of the queue.
            if (_curSpace == null)
            {
                
                // The queue is used up as it goes, so a space that has overflowed is never handed
                // out again in this run.
                if (_spaceList.Count > 0)
                {
                    _curSpace = _spaceList[0];
                    _spaceList.RemoveAt(0);
                    return _curSpace;
                }
                // Once the queue is empty, every remaining cable goes to NoneSpace.
                _curSpace = NoneSpace;
                return _curSpace;
            }
            return _curSpace;
        }

        public GroomingSpaceItem NoneSpace
        {
            get
            {
                // The overflow target is created lazily. Auto-counted tube and duct canals first
                // try to add another real space.
                if (_noneSpace == null)
                {
                    //проверим возможность добавления канала в случа авто подбора
                    if (_canal is ScsTubeCanal && Children.Count > 0 && _canal.AutoCanalCount)
                    {
                        // A new tube or duct is added only when the last child is a space that
                        // already has children. Example: an auto-counted tube canal whose one tube
                        // holds cables goes to CanalCount 2 and gets a second tube.
                        GroomingSpaceItem space = Children[Children.Count - 1] as GroomingSpaceItem;
                        if (space != null && space.Children.Count > 0)
                        {
                            // The added space is returned without being cached in _noneSpace or
                            // queued. A later read of NoneSpace checks again and may add yet
                            // another space.
                            _canal.CanalCount++;
                            GroomingSpaceItem newSpace = AddTubeSpace(_canal as ScsTubeCanal);
                            if (newSpace != null)
                            {
                                return newSpace;
                            }
                        }
                    }
                    if (_canal is ScsCabelCanal && Children.Count > 0 && _canal.AutoCanalCount)
                    {
                        GroomingSpaceItem space = Children[Children.Count - 1] as GroomingSpaceItem;
                        if (space != null && space.Children.Count > 0)
                        {
                            _canal.CanalCount++;
                            GroomingSpaceItem newSpace = AddCableSpace(_canal as ScsCabelCanal);
                            if (newSpace != null)
                            {
                                return newSpace;
                            }
                        }
                    }

                    // When no space can be added, one EMPTY space is created, appended and cached
                    // until ResetGrooming clears it.
                    _noneSpace = new GroomingSpaceItem(GroomingSpaceTypeEnum.EMPTY);

                    Children.Add(_noneSpace);
                }

                return _noneSpace;
            }
            // ResetGrooming sets this to null so the next read rebuilds the overflow space.
            set { _noneSpace = value; }
        }

        /// <summary>
        /// Добавить новый объем
        /// </summary>
        public void AddVolume(ScsCanalVolume volume)
        {
            // A volume whose Label matches no SpaceLabel is ignored.
            GroomingSpaceItem space = GetSpaceItem(volume.Label);
            if (space == null)
            {
                return;
            }
            space.AddVolume(volume);
            
            //после добавления обновим индексы детей
            foreach (var item in GetChildren<GroomingSpaceItem>())
            {
                // Every space refreshes its child ids, not just the one that got the new volume.
                item.UpdateChildId();
            }
        }

        /// <summary>
        /// Взять единицу деления по метке
        /// </summary>
        /// <param name="label"></param>
        /// <returns></returns>
        public GroomingSpaceItem GetSpaceItem(string label)
        {
            // Only the direct space children are searched, and the first matching SpaceLabel wins
            // when labels repeat.
            foreach (GroomingSpaceItem item in GetChildren<GroomingSpaceItem>())
            {
                if (item.SpaceLabel == label)
                {
                    return item;
                }
            }
            // Null means no match. AddCables then treats the cable as unlabelled and places it in
            // the second pass.
            return null;
        }

        /// <summary>
        /// Кабели разложенные на схеме
        /// </summary>
        public List<ScsSegmentCable> GroommedCables
        {
            // The list object is created once with the item and is never replaced. ResetGrooming
            // only clears it, so outside references stay valid.
            get { return _groomedCables; }
        }

        #endregion

        #region IGroomingItemProvider Members

        /// <summary>
        /// The item gives itself as its own structure item through the provider interface.
        /// </summary>
        GroomingItem IGroomingItemProvider.StructItem
        {
            get
            {
                return this;
            }
        }

        internal List<GroomingSpaceItem> GetSpacesByPlainName(string plainName)
        {
            // Returns every direct space whose PlainName matches, in child order. On gutter canals
            // that means the plain's gutters and its shelf; other canal types never set PlainName.
            var res = new List<GroomingSpaceItem>();
            foreach (var item in GetChildren<GroomingSpaceItem>())
            {
                if (item.PlainName == plainName)
                {
                    res.Add(item);
                }
            }
            return res;
        }

        #endregion
    }
}
