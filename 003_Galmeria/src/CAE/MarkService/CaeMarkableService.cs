/*
 * Keeps a registry of marking descriptors per object type and uses it to build marking text for
 * labeled objects. Types are registered with a text and mask, optionally with a variant id, or as
 * wrappers that point to an already registered descriptor. LoadMarkableFields then collects the
 * properties that carry MarkableAttribute, and ResetCounters re-parses masks and restarts counters
 * before a marking run. MarkObject looks up a descriptor, builds text from its parts and the
 * object's property values, writes the text only when it changed, and advances the counter.
 * LoadData and SaveData exchange mask and auto-marking settings with a table file.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Galmeria.Studio.Utils;
using Galmeria.Acad;
using Galmeria.Platform.ModuleBase;

namespace Galmeria.CAE.MarkService
{
  /// <summary>
  /// Сервис маркировки
  /// </summary>
  public class CaeMarkableService : ModuleBase.CwComponent, IAppProjectService
  {
    /// <summary>
    /// Список информации по маркировке пользовательских объектов
    /// </summary>
    public List<MarkableInfo> MarkList
    {
      get { return _markList; }
    }

    /// <summary>
    /// Список информации по маркировке пользовательских объектов обертки
    /// </summary>
    public List<MarkableInfoWrp> MarkWrpList
    {
      get { return _markWrpList; }
    }

    [NotCheckedFieldOrPropCwComponent]
    private readonly List<MarkableInfo> _markList = new List<MarkableInfo>();

    [NotCheckedFieldOrPropCwComponent]
    private readonly List<MarkableInfoWrp> _markWrpList = new List<MarkableInfoWrp>();

    [NotCheckedFieldOrPropCwComponent]
    private readonly Type _attributeType = typeof(MarkableAttribute);

    /// <summary>
    /// Добавление информации по маркировке пользовательских объектов обертки
    /// </summary>
    /// <param name="ownType">Тип пользовательского объекта</param>
    /// <param name="wrpType">Тип обертки класса</param>
    public void AddMarkableTypeWrp(Type ownType, Type wrpType)
    {
      // RealInfo comes from GetInfo, so the wrapper type must already be registered, either as a
      // plain type or as a wrapper; otherwise RealInfo is null. Each call appends a new entry, so
      // registering the same type again adds a second entry that GetInfo never reaches, because
      // the first match wins.
      MarkableInfoWrp info = new MarkableInfoWrp { MarkType = ownType, RealInfo = this.GetInfo(wrpType) };
      MarkWrpList.Add(info);
     
    }

    /// <summary>
    /// Получить по типу данные для маркировки
    /// </summary>
    internal MarkableInfo GetInfo(Type type)
    {
      // Searches the lists of the service held by CaeModule.MarkableService, not this instance's
      // fields. Plain entries are scanned before wrapper entries, and the first entry whose
      // MarkType equals the type exactly is returned. VariantId is ignored, and a derived type
      // without its own entry gets null.
      foreach (MarkableInfo item in CaeModule.MarkableService.MarkList)
      {
        if (item.MarkType == type)
          return item;
      }
      foreach (MarkableInfoWrp item in CaeModule.MarkableService.MarkWrpList)
      {
        if (item.MarkType == type)
          return item;        
      }
      return null;
    }

    internal MarkableInfo GetInfo(Type type, string variantId)
    {
      // Both the type and the variant id must match exactly. Wrapper entries are not searched, and
      // there is no fallback to an entry without a variant, so an unknown variant yields null.
      foreach (MarkableInfo item in CaeModule.MarkableService.MarkList)
      {
        if (item.MarkType == type && item.VariantId == variantId)
          return item;
      }
      return null;
    }

    /// <summary>
    /// Добавление информации для маркировки нового типа объекта
    /// </summary>
    public void AddMarkableType(Type type, string text, string mask)
    {
      var info = new MarkableInfo { Text = text, MarkType = type, Mask = mask };
      MarkList.Add(info);
    }

    public void AddMarkableType(Type type, string text, string mask, string variantId)
    {
      var info = new MarkableInfo { Text = text, MarkType = type, Mask = mask, VariantId = variantId };
      MarkList.Add(info);
    }

    /// <summary>
    /// Инициализация списка полей каждого объекта, подлежащих маркировке
    /// </summary>
    public void LoadMarkableFields()
    {
      // Must run after all types are registered; a type added later gets no fields until
      // LoadFields is called for it.
      foreach (var info in MarkList)
        LoadFields(info);

      foreach (var info in MarkWrpList)
        LoadFields(info);
    }

    /// <summary>
    /// Заполнить список полей объекта, подлежащих маркировке
    /// </summary>
    public void LoadFields(MarkableInfo markInfo)
    {
      // GetProperties returns only public properties, so a non-public property with
      // MarkableAttribute is never marked; only the first attribute found on a property is used.
      foreach (var prop in markInfo.MarkType.GetProperties())
      {
        object[] attrs = prop.GetCustomAttributes(_attributeType, true);
        if (attrs.Length > 0)
          markInfo.AddField(prop, attrs[0] as MarkableAttribute);
      }
    }

    /// <summary>
    /// Инициализация счетчиков всех объектов, подлежащих обработке, перед механизмом сквозной маркировки
    /// </summary>
    public void ResetCounters()
    {
      // Each descriptor's mask is parsed again and its counter restarts at 1; MarkObject then
      // raises the counter by one for each object it processes.
      foreach (MarkableInfo data in _markList)
      {
        data.ParseMask();
        data.ObjectCounter = 1;
      }

      foreach (MarkableInfoWrp data in MarkWrpList)
      {
        data.ParseMask();
        data.ObjectCounter = 1;
      }
    }

    /// <summary>
    /// Получить полное описание назначения объекта
    /// </summary>
    public string GetMarkDescription(ILabeledObject obj)
    {
      MarkableInfo info;

      // A non-empty MarkVariantId selects the variant-specific descriptor; otherwise the lookup is
      // by type alone.
      if (obj is ILabeledObjectEx && !string.IsNullOrEmpty((obj as ILabeledObjectEx).MarkVariantId))
      {
        info = GetInfo(obj.GetType(), (obj as ILabeledObjectEx).MarkVariantId);
      }
      else
      {
        info = GetInfo(obj.GetType());
      }

      if (info == null)
        return string.Empty;

      StringBuilder desc = new StringBuilder();
      // Only value parts that resolve to a property with a non-empty value contribute, and literal
      // parts are skipped. For example, value parts named Pos and Num whose properties return A
      // and 3 give "A - Pos, 3 - Num".
      for (int i = 0; i < info.Parts.Count; i++)
      {
        string part = info.Parts[i];
        if (info.IsValue[i])
        {
          MarkableInfo.MarkFieldInfo fieldInfo = info.GetProperty(part);
          if (fieldInfo != null)
          {
            object value = fieldInfo.MarkPropertyInfo.GetValue(obj, null);
            if (value != null)
            {
              string str = value.ToString();
              if (!string.IsNullOrEmpty(str))
              {
                if (desc.Length > 0)
                  desc.Append(", ");
                desc.Append(string.Format("{0} - {1}", str, part));
              }
            }
          }
        }
      }
      return desc.ToString();
    }

    /// <summary>
    /// Маркировка пользовательского объекта
    /// </summary>
    public void MarkObject(ILabeledObject labeledObject)
    {
      // Looks up by type alone, so a variant-specific descriptor is never chosen here.
      MarkableInfo info = GetInfo(labeledObject.GetType());
      if (info == null)
        return;

      MarkObject(labeledObject, info);
    }

    public void MarkObject(ILabeledObject labeledObject, string variantId)
    {
      MarkableInfo info;
      // A null or empty variantId falls back to the type-only lookup; an unknown variant leaves
      // the object unmarked.
      if (string.IsNullOrEmpty(variantId))
      {
        info = GetInfo(labeledObject.GetType());
      }
      else
      {
        info = GetInfo(labeledObject.GetType(), variantId);
      }
      
      if (info == null)
        return;

      MarkObject(labeledObject, info);
    }

    /// <summary>
    /// Маркировка пользовательского объекта
    /// </summary>
    internal void MarkObject(ILabeledObject labeledObject, MarkableInfo info)
    {
      // Both the descriptor-level and the object-level switches must be on; when either is off,
      // the counter is not advanced.
      if (!info.IsDoAutoMarking)
        return;
      if (!labeledObject.IsDoMarking)
        return;

      string value = MakeTextForMultipleObject(labeledObject, info);

      // The text is assigned and Modify is called only when the text differs, so unchanged objects
      // are left untouched; the counter is advanced either way.
      if (labeledObject.Marking != value)
      {
        labeledObject.Marking = value;
        if (labeledObject is AcadObject)
          (labeledObject as AcadObject).Modify();
      }

      info.ObjectCounter++;
    }

    private string MakeTextForMultipleObject(object obj, MarkableInfo info)
    {
      // An object that is not an IMultipleMarkObject gets a single line from MakeText.
      IMultipleMarkObject markObj = obj as IMultipleMarkObject;
      if (markObj == null)
        return MakeText(obj, info);

      StringBuilder stb = new StringBuilder();

      // Builds one line per sub-object index. Literal parts, and value parts with no matching
      // field, are copied as written, and null values add nothing. Each line's label is stored
      // back on the object through AddResultData.
      for (int i = 0; i < markObj.ObjectsCount; i++)
      {
        string lineLabel = string.Empty;
        for (int j = 0; j < info.Parts.Count; j++)
        {
          string part = info.Parts[j];
          if (!info.IsValue[j])
          {
            stb.Append(part);
            lineLabel = string.Concat(lineLabel, part);
            continue;
          }

          MarkableInfo.MarkFieldInfo fieldInfo = info.GetProperty(part);

          if (fieldInfo == null)
          {
            stb.Append(part);
            lineLabel = string.Concat(lineLabel, part); 
            continue;
          }

          object value;
          // A property listed in MarkData supplies a value for each index; otherwise the object's
          // own property value is repeated on every line.
          if (markObj.MarkData.ContainsKey(fieldInfo.MarkPropertyInfo.Name))
            value = MultipleMarkUtil.GetMarkData(markObj, fieldInfo.MarkPropertyInfo.Name, i);
          else
            value = fieldInfo.MarkPropertyInfo.GetValue(obj, null);

          if (value != null)
          {
            stb.Append(value.ToString());
            lineLabel = string.Concat(lineLabel, value);
          }            
        }
        MultipleMarkUtil.AddResultData(markObj, i, lineLabel);
        stb.AppendLine();
      }
      // Trim drops the line break after the last line, so two sub-objects give two lines with no
      // trailing newline; with ObjectsCount 0 the result is empty.
      return stb.ToString().Trim();
    }

    public string MakeText(object obj, MarkableInfo info)
    {
      StringBuilder stb = new StringBuilder();

      // Walks the parts the same way as one line of the multiple-object builder, but stores no
      // per-line label; whitespace around the result is trimmed.
      for (int j = 0; j < info.Parts.Count; j++)
      {
        string part = info.Parts[j];
        if (!info.IsValue[j])
        {
            stb.Append(part);
          continue;
        }

        MarkableInfo.MarkFieldInfo fieldInfo = info.GetProperty(part);
        if (fieldInfo == null)
        {
            stb.Append(part);
          continue;
        }

        object value = fieldInfo.MarkPropertyInfo.GetValue(obj, null);
        if (value != null)
        {
            stb.Append(value.ToString());
        }
      }
      return stb.ToString().Trim();  
    }

    public void RefreshNoteOfObject(AcadObject obj)
    {
      // Objects that are not labeled are ignored; the descriptor is found by type alone, so the
      // object's variant id is not consulted.
      ILabeledObject labeledObject = obj as ILabeledObject;
      if (labeledObject == null)
        return;

      MarkableInfo info = GetInfo(obj.GetType());
      if (info == null)
        return;

      MarkObject(labeledObject, info);
    }

    #region IAppProjectService Members

    /// <summary>
    /// Загрузить данные о маркировке
    /// </summary>
    public void LoadData(string fullPath)
    {
      // Settings are copied onto every registered entry whose Text equals a loaded item's Text.
      // Loaded items with no match are ignored, entries missing from the file keep their current
      // Mask and IsDoAutoMarking, and wrapper entries are not updated.
      var loadedItems = TableFile.Open(typeof(MarkableInfo), fullPath);

      //выставляем маску и параметр МаркироватьАвтоматически для тех объектов, что есть в файле
      foreach (MarkableInfo item in loadedItems)
      {
        foreach (var info in MarkList)
        {
          if (item.Text != info.Text)
            continue;

          info.Mask = item.Mask;
          info.IsDoAutoMarking = item.IsDoAutoMarking;
        }
      }
    }

    /// <summary>
    /// Сохранить данные о маркировке
    /// </summary>
    public void SaveData(string fullPath)
    {
      try
      {
        // Only the plain entries are written; a failure is logged with the path and not rethrown,
        // so the caller sees no error.
        TableFile.Save(typeof(MarkableInfo), MarkList, fullPath);
      }
      catch (Exception ex)
      {
        var mess = string.Format("Невозможно записать файл '{0}'", fullPath);
        ExceptionLogger.Log(ex, mess);
      }
    }

    /// <summary>
    /// Создать стандартные настройки модуля
    /// </summary>
    public void CreateDefaultConfiguration(string fullPath)
    {
    }

    #endregion
  }
}
