using System.Collections.Generic;

namespace Galmeria.CAE.MarkService
{
    /// <summary>
    /// Per-stamp value storage for objects carrying several stamps, keyed first by property name,
    /// then by stamp index.
    /// </summary>
    public static class MultipleMarkUtil
    {
        /// <summary>
        /// добавляет данные для штампа в словарь значений штампа
        /// </summary>
        /// <param name="obj">объект у которого есть штамп</param>
        /// <param name="propertyName">свойство к которому добавляется знечение штампа</param>
        /// <param name="index">порядковый номер штампа</param>
        /// <param name="value">значение штампа</param>
        public static void AddMarkData(IMultipleMarkObject obj, string propertyName, int index, object value)
        {
            Dictionary<string, Dictionary<int, object>> markDict = obj.MarkData;
            Dictionary<int, object> items;
            // The inner dictionary for a property is created on first write; later writes to the
            // same index overwrite.
            if (!markDict.TryGetValue(propertyName, out items))
            {
                items = new Dictionary<int, object>();
                markDict.Add(propertyName, items);
            }
            if (items.ContainsKey(index))
                items[index] = value;
            else
                items.Add(index, value);
        }

        /// <summary>
        /// полуаяет сохраненные для уника данные из словаря  
        /// </summary>
        /// <param name="obj">объект у которого есть штамп</param>
        /// <param name="propertyName">свойство к которому добавляется знечение штампа</param>
        /// <param name="index">порядковый номер штампа</param>
        /// <returns>значение штампа для данных параметров. Если значение изначально небыло сохранено, то берется значение по умолчанию</returns>
        public static object GetMarkData(IMultipleMarkObject obj, string propertyName, int index)
        {
            Dictionary<string, Dictionary<int, object>> markDict = obj.MarkData; // получаем сохраненные данные

            Dictionary<int, object> items;
            if (!markDict.TryGetValue(propertyName, out items)) //получаем информацию о конкретном свойстве
                return obj.GetType().GetProperty(propertyName).GetValue(obj, null); //если свойство не обнаружено, то возвращаем его значение по умолчанию

            object value;
            if (!items.TryGetValue(index, out value)) //ищем значение под нужным индексом
                return obj.GetType().GetProperty(propertyName).GetValue(obj, null); //если значение не найдено, то возвращаем значение по умолчанию

            return value;
        }

        /// <summary>
        /// добавить в таблице значений функции после вычислений для определенного штампа
        /// </summary>
        /// <param name="obj">объект содержащий штамп</param>
        /// <param name="index">порядковый номер штампа</param>
        /// <param name="value">новое значение штампа</param>
        public static void AddResultData(IMultipleMarkObject obj, int index, object value)
        {
            // Results are keyed by stamp index only, so a later result for the same index replaces
            // the earlier one.
            Dictionary<int, object> resultValues = obj.ResultMarkData;
            if (resultValues.ContainsKey(index))
                resultValues[index] = value;
            else
                resultValues.Add(index, value);
        }

    }
}
