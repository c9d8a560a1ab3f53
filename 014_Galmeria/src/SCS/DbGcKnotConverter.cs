/*
 * Converts stored gutter knot sets from the layout where stand pieces and brackets were plain
 * child units to the layout built around a stand object. Convert first collects every distinct
 * non-empty Seria of the sets, and FillBoltingSeria resolves each one to the bolting type of the
 * first bolting carrying that series, leaving OTHER when none matches. A second pass rebuilds each
 * set that has no Stand yet. It re-creates the set's tree through OnCreateInDb and moves the
 * ordinary units under the new stand. It then derives the stand, structure, install and level
 * types from the removed stand units and the series map, and saves the set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.Studio.Tree;
using Galmeria.SCS.DbObjects;

namespace Galmeria.SCS
{
    /// <summary>
    /// конвертер для узла крепленый
    /// конвертирует данные из таблицы узлов с кронштейнами в таблицу с креплениями
    /// </summary>
    public class DbGcKnotConverter : IDbConverter
    {
        #region IDbConverter

        /// <summary>
        /// The series map must be fully resolved before any set is rebuilt, because the level type
        /// of each set is read from it in the second pass.
        /// </summary>
        public void Convert(IDataTypedSource dataTypedSource)
        {
            Dictionary<string, ScsGutterBoltingTypeEnum> dicBoltinSeris = new Dictionary<string, ScsGutterBoltingTypeEnum>();
            foreach (IDataObject dataObject in dataTypedSource.DataObjects)
            {
                DbScsGutterUtilitySet set = dataObject.Object as DbScsGutterUtilitySet;

                // Each series is entered once with OTHER as a placeholder; sets with a null or
                // empty series are never added, so they never get a level type.
                if (!string.IsNullOrEmpty(set.Seria) && !dicBoltinSeris.ContainsKey(set.Seria))
                {
                    
                    dicBoltinSeris.Add(set.Seria, ScsGutterBoltingTypeEnum.OTHER);
                }
            }

            // FillBoltingSeria is skipped when no set has a series, since there is nothing to
            // resolve.
            if (dicBoltinSeris.Count > 0)
            {
                FillBoltingSeria(dicBoltinSeris, dataTypedSource.DataSource);
            }

            foreach (IDataObject dataObject in dataTypedSource.DataObjects)
            {
                DbScsGutterUtilitySet set = dataObject.Object as DbScsGutterUtilitySet;
                // A set that already owns a Stand counts as converted and is left untouched, so
                // running the converter again does not rebuild it.
                if (set.Stand != null)
                    continue;

                //Получим все объекты из набора кепления
                List<DbUtilityUnit> utls = set.GetChildren<DbUtilityUnit>();
                //очистим дерво - будем заполнять заново
                set.Children.Clear();
                // The child units are captured before the tree is cleared. set.Stand was null
                // before this call and is read right after it, so the stand used below comes from
                // OnCreateInDb.
                set.OnCreateInDb();

                DbGcKnotStand stand = set.Stand;
                // These defaults are no stand, no level and ceiling install; they stay when the
                // set had no stand units.
                set.StandType = DbGcKnotStandType.NO;
                set.LevelType = DbGcKnotLevelType.NO;
                set.InstallType = DbGcKnotInstallType.CEIL;

                List<DbUtilityUnit> tmpUtls = new List<DbUtilityUnit>();
                // Units whose bolting is POST, SUPPORT, STUD or PROFILE are the stand pieces.
                // Every other unit stays in utls, including units that carry no bolting at all.
                foreach (DbUtilityUnit utl in utls)
                {
                    DbScsGutterBolting bolting = utl.UtilityObject as DbScsGutterBolting;
                    if (bolting != null)
                    {
                        switch (bolting.СanalBoltingType)
                        {
                            case ScsGutterBoltingTypeEnum.POST:
                            case ScsGutterBoltingTypeEnum.SUPPORT:
                            case ScsGutterBoltingTypeEnum.STUD:
                            case ScsGutterBoltingTypeEnum.PROFILE:

                                tmpUtls.Add(utl);
                                break;
                        }

                    }
                }

                // Stand units are removed by reference only after the scan, because utls cannot be
                // changed while it is being enumerated.
                foreach (DbUtilityUnit tmpUtl in tmpUtls)
                {
                    utls.Remove(tmpUtl);
                }

                //перенесем с других креплений на стойку
                foreach (DbUtilityUnit utl in utls)
                {
                    // Only the non-stand units go back into the tree, and they go under the stand
                    // rather than the set; stand units are not re-added.
                    stand.Children.Add(utl);
                }


                if (tmpUtls.Count > 0)
                    //подправим значения 
                {

                    // Only the first stand unit picks the stand type and the bolting. Further
                    // stand units matter only for the STUD structure check. tmpUtls holds only the
                    // four handled types, so the default branch is not reached from this list.
                    DbScsGutterBolting bolting = tmpUtls[0].UtilityObject as DbScsGutterBolting;
                    switch (bolting.СanalBoltingType)
                    {
                        case ScsGutterBoltingTypeEnum.POST:
                            {
                                set.StandType = DbGcKnotStandType.POST;
                                break;
                            }
                        case ScsGutterBoltingTypeEnum.STUD:
                            {
                                set.StandType = DbGcKnotStandType.STUD;
                                // STUD and PROFILE stands get the fixed length 300; POST and
                                // SUPPORT stands keep whatever length OnCreateInDb gave them.
                                set.Stand.Length = 300;
                              
                                break;
                            }
                        case ScsGutterBoltingTypeEnum.SUPPORT:
                            {
                                set.StandType = DbGcKnotStandType.SUPPORT;

                                break;
                            }
                        case ScsGutterBoltingTypeEnum.PROFILE:
                            {
                                set.StandType = DbGcKnotStandType.PROFILE;
                                set.Stand.Length = 300;

                                break;
                            }
                        default:

                            throw new Exception("Invelid stand type on gutter knot conversion");
                    }

                    set.Stand.Bolting = bolting;

                    set.StructureType = DbGcKnotStandStructureType.ONE;

                    // A STUD stand becomes TWO when there are several stud units, or a single unit
                    // with SpecCount above 1. For example, one unit with SpecCount 2 gives TWO,
                    // and one with SpecCount 1 gives ONE.
                    if (set.StandType == DbGcKnotStandType.STUD)
                    {
                        if (tmpUtls.Count > 1)
                        {
                            set.StructureType = DbGcKnotStandStructureType.TWO;

                        }
                        else
                        {
                            if (tmpUtls[0].SpecCount <= 1)
                                set.StructureType = DbGcKnotStandStructureType.ONE;
                            else
                                set.StructureType = DbGcKnotStandStructureType.TWO;

                        }
                    }
                }

                // This check runs after the block above, so a set without stand units still has
                // StandType NO here and keeps CEIL.
                if (set.StandType == DbGcKnotStandType.SUPPORT)
                {
                    set.InstallType = DbGcKnotInstallType.GROUND;
                }


                //проставляем крепления-углы
                if (set.Seria != null && dicBoltinSeris.ContainsKey(set.Seria))
                {

                    // CROSSBAR, CONSOLE, CRAMP and PROFILE map to the matching level types; OTHER
                    // and any other type leave LevelType at NO.
                    switch (dicBoltinSeris[set.Seria])
                    {
                        case ScsGutterBoltingTypeEnum.CROSSBAR:
                            set.LevelType = DbGcKnotLevelType.CROSSBAR;
                            break;
                        case ScsGutterBoltingTypeEnum.CONSOLE:
                            set.LevelType = DbGcKnotLevelType.CONSOLE;
                            break;
                        case ScsGutterBoltingTypeEnum.CRAMP:
                            set.LevelType = DbGcKnotLevelType.CRAMP;
                            break;
                        case ScsGutterBoltingTypeEnum.PROFILE:
                            set.LevelType = DbGcKnotLevelType.PROFILE;
                            break;

                    }


                    // Plains receive the set's series only when a level type was found, but every
                    // level's Height is set to 50 whenever the series is in the map.
                    foreach (DbGcKnotLevel level in stand.Levels)
                    {
                        foreach (DbGcKnotPlain plain in level.Plains)
                        {
                            if (set.LevelType != DbGcKnotLevelType.NO)
                            {
                                plain.Seria = set.Seria;
                            }
                        }
                        level.Height = 50;
                    }
                }

                // The series now lives on the plains, so it is cleared on the set before saving; a
                // set whose series was not in the map loses it as well.
                set.Seria = string.Empty;

                dataObject.SaveObject(set);
            }
        }

        #endregion

        #region Private helpers
        /// <summary>
        /// заполняем дичта cерия крепления - тип крепления (крепление или угол)
        /// </summary>
        private void FillBoltingSeria(Dictionary<string, ScsGutterBoltingTypeEnum> dicList, IDataSource dataSource)
        {
           
            // When there is no typed source for boltings, the method returns without changes and
            // every entry keeps OTHER.
            IDataTypedSource dataBolting = dataSource.DataTypedSources[typeof(DbScsGutterBolting)];
            
            if (dataBolting == null)
                return;

            // tmpSerias lets only the first bolting seen for each series decide its type; later
            // boltings with the same series are ignored even if their type differs.
            List<string> tmpSerias = new List<string>();
            foreach (IDataObject dataObject in dataBolting.DataObjects)
            {
                DbScsGutterBolting bolting = dataObject.Object as DbScsGutterBolting;

                if (bolting != null)
                {
                    if (!tmpSerias.Contains(bolting.DbSeries))
                    {
                        tmpSerias.Add(bolting.DbSeries);

                        if (dicList.ContainsKey(bolting.DbSeries))
                        {
                            dicList[bolting.DbSeries] = bolting.СanalBoltingType;
                        }
                    }
                }
            }
        }

       

        #endregion

        #region IDbConverter Members


        public int PriorityLevel
        {
            // The converter reports a fixed priority level of 0.
            get { return 0; }
        }

        #endregion
    }
}
