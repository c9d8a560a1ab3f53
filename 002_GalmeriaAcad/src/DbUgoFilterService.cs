/*
 * Loads, edits and saves per-type filters kept together in one DbFilters.xml table file under
 * UgoRootPath. Filters are grouped in a dictionary keyed by a database type. A type id is resolved
 * to its Ugo type, and when an instance of that type exposes a non-null EmptyDbRef, the type of
 * that reference becomes the key instead. Load rebuilds the dictionary from the file, GetFilters
 * and EditFilter read and replace entries, and Save writes every entry back as one flat list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;
using Galmeria.Data;
using Galmeria.Studio.Utils;

namespace Galmeria.Acad
{
    public class DbUgoFilterService : CwComponent
    {
        /// <summary>
        /// Each list holds the filters whose type ids resolve to this key, so several type ids can
        /// share one entry after Load.
        /// </summary>
        [NotCheckedFieldOrPropCwComponent]
        private readonly Dictionary<Type, List<DbUgoFilter>> _filterDictionary =
                        new Dictionary<Type, List<DbUgoFilter>>();

        public void Load()
        {
            // Load replaces rather than merges, so unsaved edits are discarded.
            _filterDictionary.Clear();

            IList filters = TableFile.Open(typeof(DbUgoFilter), FilePath);
            foreach (DbUgoFilter filter in filters)
            {
                try
                {
                    // Если объект, с которым связан фильтр не существует, то не считываем фильтр
                    Type targetType = ToolwareModule.UgoTypes.GetTypeById(filter.TypeId);
                    // Filters whose type id no longer resolves are skipped.
                    if (targetType == null)
                        continue;
                    
                    // Обработка разделения классов и связанных с ними объектов: DbSection\DbSectionR
                    var ugoObj = targetType.Assembly.CreateInstance(targetType.FullName) as IRefToDb;
                    // A throwaway instance is created only to read EmptyDbRef. When the type is
                    // not IRefToDb or the reference is null, the type itself is the key.
                    if (ugoObj != null && ugoObj.EmptyDbRef != null)
                    {
                        filter.FilterType = ugoObj.EmptyDbRef.GetType();
                    }
                    else
                        filter.FilterType = targetType;
                        
                }
                catch (Exception ex)
                {
                    // A failure while resolving or instantiating one filter's type is logged with
                    // its id, and only that filter is dropped.
                    ExceptionLogger.Log(ex, string.Format("TypeId = {0}", filter.TypeId));
                    continue;
                }

                if (filter.FilterType == null)
                    continue;

                // Добавление списка фильтров в словарь
                List<DbUgoFilter> filterList;
                if (_filterDictionary.TryGetValue(filter.FilterType, out filterList))
                {
                    filterList.Add(filter);
                }
                else
                {
                    filterList = new List<DbUgoFilter>();
                    filterList.Add(filter);
                    _filterDictionary.Add(filter.FilterType, filterList);
                }
            }
        }

        public void Save()
        {
            // The dictionary's lists are flattened into one list, so the file holds the filters of
            // all types together.
            TableFile.Save(typeof (DbUgoFilter), FilterList.ToList(), FilePath);
        }

        public void EditFilter(int typeId)
        {
            Type targetType;
            Type dbType;

            try
            {
                // Определение типа в базе данных для файла фильтров
                targetType = ToolwareModule.UgoTypes.GetTypeById(typeId);
                var ugoObj = targetType.Assembly.CreateInstance(targetType.FullName) as IRefToDb;
                if (ugoObj != null && ugoObj.EmptyDbRef != null)
                    dbType = ugoObj.EmptyDbRef.GetType();
                else
                    dbType = targetType;
            }
            catch (ArgumentException)
            {
                // Only ArgumentException ends the edit quietly; other exceptions reach the caller.
                return;
            }
            
            // GetFilters creates and stores an empty entry when none exists, so the editor always
            // receives a list.
            List<DbUgoFilter> filters = GetFilters(typeId);

            List<DbUgoFilter> resultFilters = DataFieldFilterBuilder.EditFilters(dbType, filters);
            foreach (DbUgoFilter f in resultFilters)
            {
                // Every returned filter is stamped with this type id so that Save writes it under
                // that id, including filters the editor created.
                f.TypeId = typeId;
            }

            // Remove then Add replaces the whole entry with the edited list. Remove does nothing
            // when the key is absent.
            _filterDictionary.Remove(dbType);
            _filterDictionary.Add(dbType, resultFilters);
        }

        public List<DbUgoFilter> GetFilters(int typeId)
        {
            Type targetType;
            Type dbType;
            try
            {
                // Определение типа в базе данных для файла фильтров
                targetType = ToolwareModule.UgoTypes.GetTypeById(typeId);
                var ugoObj = targetType.Assembly.CreateInstance(targetType.FullName) as IRefToDb;
                if (ugoObj != null && ugoObj.EmptyDbRef != null)
                    dbType = ugoObj.EmptyDbRef.GetType();
                else
                    dbType = targetType;
            }
            catch (ArgumentException)
            {
                return new List<DbUgoFilter>();
            }
            
            List<DbUgoFilter> filters;
            // The returned list is the one stored in the dictionary, not a copy, so a caller's
            // changes to it are written by the next Save.
            if (!_filterDictionary.TryGetValue(dbType, out filters))
            {
                filters = new List<DbUgoFilter>();
                _filterDictionary.Add(dbType, filters);
            }

            return filters;
        }

        private IEnumerable<DbUgoFilter> FilterList
        {
            get
            {
                var list = new List<DbUgoFilter>();
                foreach (var keyValue in _filterDictionary)
                {
                    list.AddRange(keyValue.Value);
                }
                return list;
            }
        }

        private string FilePath
        {
            // The root path and the file name are joined without adding a separator.
            get { return ToolwareModule.AcadServices.GlobVars.UgoRootPath + "DbFilters.xml"; }
        }

    }
}
