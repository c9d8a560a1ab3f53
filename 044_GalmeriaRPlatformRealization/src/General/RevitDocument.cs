namespace Galmeria.RPlatform.Realization.General
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using Galmeria.Geometry.Objects;
  using Galmeria.RBim.RPlatform.Analysis;
  using Galmeria.RBim.RPlatform.Application;
  using Galmeria.RBim.RPlatform.General;
  using Galmeria.RBim.RPlatform.Geometry;
  using Galmeria.RBim.RPlatform.Resources;
  using Galmeria.RBim.RPlatform.Types.Mechanical;
  using Galmeria.RPlatform.Realization.Analysis;
  using Galmeria.RPlatform.Realization.Extensions;
  using Galmeria.RPlatform.Realization.Geometry;
  using Galmeria.RPlatform.Realization.Types.Mechanical;

  using Document = Autodesk.Revit.DB.Document;

  /// <summary>
  /// Представляет документ из Revit Api.
  /// </summary>
  public sealed class RevitDocument : IRevitDocument
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="RevitDocument"/> class using an existing Document from Revit Api.
    /// </summary>
    /// <param name="document">Существующий документ Revit.</param>
    public RevitDocument(Document document)
    {
      Guard.ThrowIf.Argument.IsNull(document, nameof(document));
      // The application is checked before any member is built, because the RevitApplication
      // wrapper is created from it on the next lines.
      Guard.ThrowIf.Argument.IsNull(document.Application, nameof(document.Application));
      Document = document;
      Application = new RevitApplication(document.Application);
      Filter = new RevitFilter(Document);
      Create = new RevitDocumentCreation(Document);
      FamilyCreate = new RevitDocumentFamilyCreation(Document);
    }

    /// <summary>
    /// Gets an inner Revit document.
    /// </summary>
    public Document Document { get; }

    public IRevitApplication Application { get; }

    /// <summary>
    /// Each get builds a new wrapper, so results should not be compared by reference.
    /// </summary>
    public IRevitProjectInfo ProjectInformation => new RevitProjectInfo(Document.ProjectInformation);

    public IRevitFamilyItemFactory FamilyItemFactory => new RevitFamilyItemFactory(Document.FamilyCreate);

    /// <summary>
    /// The transaction is created but not started; the caller owns starting, committing and
    /// disposing it.
    /// </summary>
    public ITransaction CreateTransaction(string name) => new RevitTransaction(new Autodesk.Revit.DB.Transaction(Document, name));

    public void Save() => Document.Save();

    public void Close(bool save = false) => Document.Close(save);

    public void Regenerate() => Document.Regenerate();

    public IRevitView ActiveView => new RevitView(Document.ActiveView);

    /// <summary>
    /// The query runs again on every enumeration of the sequence; materialize it if it is used more
    /// than once.
    /// </summary>
    public IEnumerable<IRevitView> Views => new Autodesk.Revit.DB.FilteredElementCollector(Document).OfClass(typeof(Autodesk.Revit.DB.View)).ToElements().OfType<Autodesk.Revit.DB.View>().Select((v) => new RevitView(v));

    public IEnumerable<IRevitViewSchedule> ViewSchedules => new Autodesk.Revit.DB.FilteredElementCollector(Document).OfClass(typeof(Autodesk.Revit.DB.ViewSchedule)).ToElements().OfType<Autodesk.Revit.DB.ViewSchedule>().Select((v) => new RevitViewSchedule(v));

    /// <summary>
    /// Метод для поиска <see cref="ISpace"/>, рассчитанных для указанной точки на плоскости .
    /// </summary>
    /// <param name="point">Объект, содержащий координаты точки по оси X и Y в трехмерной системе координат.</param>
    /// <returns>Возвращает пространство <see cref="ISpace"/>, рассчитанное для указанной точки.</returns>
    public ISpace GetSpaceAtPoint(Position3D point)
    {
      Guard.ThrowIf.Argument.IsNull(point, nameof(point));
      // Phases are tried in document order and the first phase that yields a space wins. Null is
      // returned only when no phase has a space at the point.
      foreach (var phase in Document.Phases.OfType<Autodesk.Revit.DB.Phase>())
      {
        var space = Document.GetSpaceAtPoint(point.ToXyz(), phase);
        if (space != null)
        {
          return new Space(space);
        }
      }

      return null;
    }

    /// <summary>
    /// Удаляет элемент Revit по его <see cref="RevitElementId"/>.
    /// </summary>
    /// <param name="id">Id элемента Revit, который нужно удалить.</param>
    public void Delete(RevitElementId id)
    {
      Guard.ThrowIf.Argument.IsNull(id, nameof(id));

      // Deleting an id that is absent or invalid does nothing, so callers can delete the same id
      // twice without an error.
      if (IsElementExist(id))
      {
        Document.Delete(new Autodesk.Revit.DB.ElementId(id.Id));
      }
    }

    /// <summary>
    /// Метод проверки существования элемента по его id.
    /// </summary>
    /// <param name="id">Id элемента.</param>
    /// <returns>Возвращает результат проверки, если элемент существует true, если элемента нет, то false.</returns>
    public bool IsElementExist(RevitElementId id)
    {
      // An invalid id is answered without asking the document. Any exception from the lookup is
      // also reported as "not existing", so this method never throws for a non-null id.
      if (id.IsInvalid)
      {
        return false;
      }

      try
      {
        return Document.GetElement(id.ToRevitId()) != null;
      }
      catch (Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// Метод получения элемента Revit по его id.
    /// </summary>
    /// <param name="id">Id элемента.</param>
    /// <returns>Возвращает найденный элемент Revit.</returns>
    public IRevitElement GetElement(RevitElementId id)
    {
      Guard.ThrowIf.Argument.IsNull(id, nameof(id));
      var element = Document.GetElement(id.ToRevitId());
      if (element != null)
      {
        return new RevitElement(element);
      }

      return null;
    }

    /// <summary>
    /// Метод получения элемента Revit по его уникальному id.
    /// </summary>
    /// <param name="uniqueId">Уникальный id элемента.</param>
    /// <returns>Возвращает найденный элемен Revit.</returns>
    public IRevitElement GetElement(string uniqueId)
    {
      Guard.ThrowIf.Argument.IsNull(uniqueId, nameof(uniqueId));
      var element = Document.GetElement(uniqueId);
      if (element != null)
      {
        return new RevitElement(element);
      }

      return null;
    }

    /// <summary>
    /// Метод получения материала из Revit документа по его id.
    /// </summary>
    /// <param name="id">Id материала.</param>
    /// <returns>Возвращает материал.</returns>
    public IRevitMaterial GetMaterial(RevitElementId id)
    {
      Guard.ThrowIf.Argument.IsNull(id, nameof(id));
      var material = Document.GetElement(id.ToRevitId()) as Autodesk.Revit.DB.Material;
      if (material == null)
      {
        return null;
      }

      return new RevitMaterial(material);
    }

    /// <summary>
    /// Метод получения группы по id группы.
    /// </summary>
    /// <param name="id">Id группы.</param>
    /// <returns>Группа.</returns>
    public IRevitGroup GetGroup(RevitElementId id)
    {
      Guard.ThrowIf.Argument.IsNull(id, nameof(id));
      var group = Document.GetElement(id.ToRevitId()) as Autodesk.Revit.DB.Group;
      if (group == null)
      {
        return null;
      }

      return new RevitGroup(group);
    }

    /// <summary>
    /// Метод возвращает элементы для указанных id категорий.
    /// </summary>
    /// <param name="matchingCategories">Id категорий.</param>
    /// <returns>Возвращает элементы Revit.</returns>
    public IEnumerable<IRevitElement> GetElements(IEnumerable<RevitElementId> matchingCategories)
    {
      return Filter.GetElements(matchingCategories);
    }

    /// <summary>
    /// Метод получения FamilyType по его id.
    /// </summary>
    /// <param name="id">Id FamilyType.</param>
    /// <returns>Возвращает FamilyType.</returns>
    public IRevitFamilySymbol GetFamilySymbol(RevitElementId id)
    {
      Guard.ThrowIf.Argument.IsNull(id, nameof(id));
      // The element is cast directly, so an id that points to another element type throws
      // InvalidCastException; a missing element is wrapped as null.
      return new RevitFamilySymbol((Autodesk.Revit.DB.FamilySymbol)Document.GetElement(new Autodesk.Revit.DB.ElementId(id.Id)));
    }

    /// <summary>
    /// Метод получения FamilyType по его имени.
    /// </summary>
    /// <param name="name">Имя FamilyType.</param>
    /// <returns>Возвращает FamilyType.</returns>
    public IRevitFamilySymbol GetFamilySymbol(string name)
    {
      // Matching is exact and case-sensitive, and the first of several same-named symbols is
      // returned; GetAllFamilySymbols returns every match.
      return Filter.FamilySymbols().FirstOrDefault(f => f.Name == name);
    }

    /// <summary>
    /// Метод получения всех FamilyType с определенным именем.
    /// </summary>
    /// <param name="name">Имя FamilyType.</param>
    /// <returns>Возвращает FamilyType.</returns>
    public IEnumerable<IRevitFamilySymbol> GetAllFamilySymbols(string name)
    {
      return Filter.FamilySymbols().Where(f => f.Name == name);
    }

    /// <summary>
    /// Метод получения семейства Revit по id семейства.
    /// </summary>
    /// <param name="id">Id семейства.</param>
    /// <returns>Экземпляр типа <see cref="IRevitFamily"/>.</returns>
    public IRevitFamily GetFamily(RevitElementId id)
    {
      Guard.ThrowIf.Argument.IsNull(id, nameof(id));
      var family = Document.GetElement(new Autodesk.Revit.DB.ElementId(id.Id));
      if (family != null)
      {
        // Only a missing element gives null; an element that is not a Family throws
        // InvalidCastException.
        return new RevitFamily((Autodesk.Revit.DB.Family)family);
      }

      return null;
    }

    /// <summary>
    /// Метод получения семейства Revit по имени семейства.
    /// </summary>
    /// <param name="name">Имя семейства.</param>
    /// <returns>Экземпляр типа <see cref="IRevitFamily"/>.</returns>
    public IRevitFamily GetFamily(string name)
    {
      return Filter.Families().FirstOrDefault(f => f.Name == name);
    }

    /// <summary>
    /// Метод получения элементов семейства Revit по id элемента.
    /// </summary>
    /// <param name="id">Id элемента.</param>
    /// <returns>Экземпляр типа <see cref="IRevitFamilyInstance"/>.</returns>
    public IRevitFamilyInstance GetFamilyInstance(RevitElementId id)
    {
      Guard.ThrowIf.Argument.IsNull(id, nameof(id));
      var element = Document.GetElement(new Autodesk.Revit.DB.ElementId(id.Id));
      if (element != null)
      {
        // Only a missing element gives null; an element that is not a FamilyInstance throws
        // InvalidCastException.
        return new RevitFamilyInstance((Autodesk.Revit.DB.FamilyInstance)element);
      }

      return null;
    }

    /// <summary>
    /// Метод, проверяющий является ли элемент элементом семейства Revit.
    /// </summary>
    /// <param name="id">Id элемента Revit.</param>
    /// <returns>Является ли элемент - элементом семейства Revit.</returns>
    public bool IsFamilyInstance(RevitElementId id)
    {
      // Unlike the other lookups there is no null guard, so a null id throws
      // NullReferenceException; a missing element gives false.
      return Document.GetElement(new Autodesk.Revit.DB.ElementId(id.Id)) is Autodesk.Revit.DB.FamilyInstance;
    }

    /// <summary>
    /// Получить вложенную ссылку на тип семейства по id.
    /// </summary>
    /// <param name="id">Id вложенной ссылки на тип семейства.</param>
    /// <returns>Вложенная ссылка на тип семейства.</returns>
    public INestedFamilyTypeReference GetNestedReference(RevitElementId id)
    {
      Guard.ThrowIf.Argument.IsNull(id, nameof(id));
      // The result is wrapped even when the cast yields null, so callers always get a wrapper
      // object.
      return new RevitNestedFamilyTypeReference((Autodesk.Revit.DB.NestedFamilyTypeReference)Document.GetElement(new Autodesk.Revit.DB.ElementId(id.Id)));
    }

    public IRevitView GetView(RevitElementId id)
    {
      Guard.ThrowIf.Argument.IsNull(id, nameof(id));
      // A missing view is still wrapped; an element of another type throws InvalidCastException.
      return new RevitView((Autodesk.Revit.DB.View)Document.GetElement(new Autodesk.Revit.DB.ElementId(id.Id)));
    }

    public IRevitDocumentCreation Create { get; }

    public IRevitDocumentFamilyCreation FamilyCreate { get; }

    public IElementTransformUtils TransformUtils { get; } = new ElementTransformUtils();

    public IRevitFilter Filter { get; }

    public IGeometryFactory GeometryFactory => new GeometryFactory(this);

    public bool IsProject => Document.IsProject();

    public bool IsFamilyDocument => Document.IsFamilyDocument;

    public bool IsModifiable => Document.IsModifiable;

    /// <summary>
    /// OwnerFamily is wrapped without a check, including in project documents, where the host gives
    /// no owner family.
    /// </summary>
    public IRevitFamily OwnerFamily => new RevitFamily(Document.OwnerFamily);

    public IRevitUnits GetUnits() => new RevitUnits(Document.GetUnits());

    public IRevitFamilyManager FamilyManager => new RevitFamilyManager(Document.FamilyManager);

    public void RemoveParameter(IRevitDefinition definition)
    {
      // The definition must be a RevitDefinition, otherwise the cast throws.
      Document.ParameterBindings.Remove((((RevitDefinition)definition).Definition));
    }

    /// <summary>
    /// Only Instance and Type are accepted; any other enum value throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private Autodesk.Revit.DB.Binding CreateParameterBinding(ParameterBindingType bindingType, Autodesk.Revit.DB.CategorySet categorySet)
    {
      switch (bindingType)
      {
        case ParameterBindingType.InstanceBinding:
          return this.Document.Application.Create.NewInstanceBinding(categorySet);
        case ParameterBindingType.TypeBinding:
          return this.Document.Application.Create.NewTypeBinding(categorySet);
        default:
          throw new ArgumentOutOfRangeException(nameof(bindingType), bindingType, null);
      }
    }

    /// <summary>
    /// Загружает семейство в документ.
    /// </summary>
    /// <param name="familyPath">Путь к файлу семейства.</param>
    /// <returns>Возвращает семейство <see cref="IRevitFamily"/>.</returns>
    public IRevitFamily LoadFamily(string familyPath)
    {
      Guard.ThrowIf.Argument.IsNull(familyPath, nameof(familyPath));
      // Opens its own transaction, so it must not be called while another transaction on this
      // document is open; use LoadFamilyWithoutTransaction inside an existing one.
      using (var transaction = new Autodesk.Revit.DB.Transaction(Document, Strings.ЗагрузкаСемейства))
      {
        transaction.Start();
        var loadedFamily = LoadFamilyWithoutTransaction(familyPath);
        // Commit happens only after a load attempt that did not throw; a failed load still commits
        // an empty transaction and returns null. If the load throws, disposing the transaction
        // rolls it back.
        transaction.Commit();
        return loadedFamily;
      }
    }

    /// <summary>
    /// Загружает семейство в документ.
    /// </summary>
    /// <param name="familyPath">Путь к файлу семейства.</param>
    /// <returns>Возвращает семейство <see cref="IRevitFamily"/>.</returns>
    public IRevitFamily ReloadFamilyWithoutTransaction(string familyPath)
    {
      Guard.ThrowIf.Argument.IsNull(familyPath, nameof(familyPath));
      // Passes reload options so an already loaded family can be replaced; the plain load overload
      // below takes no options.
      var isSuccessfully = this.Document.LoadFamily(familyPath, new FamilyReloadOptions(), out var family);
      return isSuccessfully == false ? null : new RevitFamily(family);
    }

    /// <summary>
    /// Загружает семейство в документ без транзакции.
    /// </summary>
    /// <param name="familyPath">Путь к файлу семейства.</param>
    /// <returns>Возвращает семейство <see cref="IRevitFamily"/>.</returns>
    public IRevitFamily LoadFamilyWithoutTransaction(string familyPath)
    {
      Guard.ThrowIf.Argument.IsNull(familyPath, nameof(familyPath));
      // Returns null when the host reports that nothing was loaded, for example a bad path or a
      // family that is already present.
      var isSuccessfully = Document.LoadFamily(familyPath, out var family);
      return isSuccessfully == false ? null : new RevitFamily(family);
    }

    /// <summary>
    /// Загружает семейство в документ.
    /// </summary>
    /// <param name="destinationDocument">Документ, в который загружается семейство.</param>
    /// <returns>Возвращает семейство <see cref="IRevitFamily"/>.</returns>
    public IRevitFamily LoadFamily(IRevitDocument destinationDocument)
    {
      Guard.ThrowIf.Argument.IsNull(destinationDocument, nameof(destinationDocument));
      // Loads this family document into the destination document, so this document is expected to
      // be a family document. The destination must be a RevitDocument, otherwise
      // InvalidCastException is thrown.
      return new RevitFamily(Document.LoadFamily(((RevitDocument)destinationDocument).Document));
    }

    public string Title => Document.Title;

    public string Path => Document.PathName;

    /// <summary>
    /// Compares the wrapped host documents, so two wrappers around one document are equal. Another
    /// IRevitDocument implementation throws InvalidCastException.
    /// </summary>
    public bool Equals(IRevitDocument other) => other != null && Document.Equals(((RevitDocument)other).Document);

    public IAnalysisDisplayStyle CreateAnalysisDisplayStyle(string name, IAnalysisDisplaySettings displaySettings, IAnalysisDisplayColorSettings colorSettings, IAnalysisDisplayLegendSettings legendSettings)
    {
      Guard.ThrowIf.Argument.IsNull(name, nameof(name));
      Guard.ThrowIf.Argument.IsNull(displaySettings, nameof(displaySettings));
      Guard.ThrowIf.Argument.IsNull(colorSettings, nameof(colorSettings));
      Guard.ThrowIf.Argument.IsNull(legendSettings, nameof(legendSettings));

      // An existing style with the same name is returned as is, so the passed settings are ignored
      // for it; repeated calls with one name are idempotent and never create a duplicate style.
      if (Autodesk.Revit.DB.Analysis.AnalysisDisplayStyle.FindByName(Document, name) != Autodesk.Revit.DB.ElementId.InvalidElementId)
      {
        var elementId = Autodesk.Revit.DB.Analysis.AnalysisDisplayStyle.FindByName(Document, name);
        return new RevitAnalysisDisplayStyle((Autodesk.Revit.DB.Analysis.AnalysisDisplayStyle)Document.GetElement(elementId));
      }

      // Declared dynamic so the creation call below binds at run time to the overload that fits
      // the concrete host settings type. If the settings are neither markers-and-text nor
      // colored-surface, this stays null and the host call receives null settings.
      dynamic analysisDisplaySettings = null;
      switch (displaySettings)
      {
        case RevitAnalysisDisplayMarkersAndTextSettings revitAnalysisDisplayMarkersAndTextSettings:
          analysisDisplaySettings = revitAnalysisDisplayMarkersAndTextSettings.RevitSettings;
          break;
        case RevitAnalysisDisplayColoredSurfaceSettings revitAnalysisDisplayColoredSurfaceSettings:
          analysisDisplaySettings = revitAnalysisDisplayColoredSurfaceSettings.RevitSettings;
          break;
      }

      // The color and legend settings must be the concrete Revit wrappers; any other
      // implementation throws InvalidCastException here.
      var analysisDisplayColorSets = ((RevitAnalysisDisplayColorSettings)colorSettings).RevitSettings;
      var analysisDisplayLegendSettings = ((RevitAnalysisDisplayLegendSettings)legendSettings).RevitSettings;
      return new RevitAnalysisDisplayStyle((Autodesk.Revit.DB.Analysis.AnalysisDisplayStyle)Autodesk.Revit.DB.Analysis.AnalysisDisplayStyle.CreateAnalysisDisplayStyle(Document, name, analysisDisplaySettings, analysisDisplayColorSets, analysisDisplayLegendSettings));
    }

    public IAreaVolumeSettings GetAreaVolumeSettings()
    {
      var areaVolumeSettings = Autodesk.Revit.DB.AreaVolumeSettings.GetAreaVolumeSettings(Document);
      // Null is passed through so callers can tell that the document has no area and volume
      // settings.
      return areaVolumeSettings != null ? new RevitAreaVolumeSettings(areaVolumeSettings) : null;
    }

    public void SaveAs(string filePath, ISaveAsOptions saveAsOptions)
    {
      // An empty path is rejected here as well, while the other methods reject only null.
      Guard.ThrowIf.Argument.IsNullOrEmpty(filePath, nameof(filePath));
      Guard.ThrowIf.Argument.IsNull(saveAsOptions, nameof(saveAsOptions));
      this.Document.SaveAs(filePath, ((RevitSaveAsOptions)saveAsOptions).SaveAsOptions);
    }
  }
}
