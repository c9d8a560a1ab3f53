namespace Galmeria.ModelsRepository.DataProvider.TransactionDescriptions
{
    using Galmeria.Localization;

    using Resources;

    /// <summary> Описания транзакции генерации триггерных сообщений об изменениях в модели </summary>
    [LocalizeEnum(typeof(Strings), nameof(TransactionDescription))]
    public enum TransactionDescription
    {
        /// <summary> Транзакция (описание по умолчанию) </summary>
        [LocalizeEnumMember(Strings.Transaction, LocalizeMode.Value)]
        Default = 100,

        /// <summary> Добавление экземпляра продукта </summary>
        [LocalizeEnumMember(Strings.AddingProduct, LocalizeMode.Value)]
        AddingProduct = 101,

        /// <summary> Добавление представления для продукта </summary>
        [LocalizeEnumMember(Strings.AddingView, LocalizeMode.Value)]
        AddingView = 103,

        /// <summary> Отмена представления продукта </summary>
        [LocalizeEnumMember(Strings.RemovingView, LocalizeMode.Value)]
        RemovingView = 104,

        /// <summary> Добавление спецификации на продукт </summary>
        [LocalizeEnumMember(Strings.AddingSpecification, LocalizeMode.Value)]
        AddingSpecification = 105,

        /// <summary> Добавление нового экземпляра продукта </summary>
        [LocalizeEnumMember(Strings.AddingNewProductInstance, LocalizeMode.Value)]
        AddingNewProductInstance = 106,

        /// <summary> Добавление графического объекта в экземпляр продукта </summary>
        [LocalizeEnumMember(Strings.AddingGraphicObject, LocalizeMode.Value)]
        AddingGraphicObject = 107,

        /// <summary> Тиражирование объектов </summary>
        [LocalizeEnumMember(Strings.ObjectCloning, LocalizeMode.Value)]
        ObjectCloning = 108,

        /// <summary> Удаление объектов </summary>
        [LocalizeEnumMember(Strings.ObjectErasing, LocalizeMode.Value)]
        ObjectErasing = 109,

        /// <summary> Перемещение объектов </summary>
        [LocalizeEnumMember(Strings.ObjectMoving, LocalizeMode.Value)]
        ObjectMoving = 110,

        /// <summary> Увеличение числа сфер объектов </summary>
        [LocalizeEnumMember(Strings.SpheresIncreasing, LocalizeMode.Value)]
        SpheresIncreasing = 112,

        /// <summary> Удаление сфер объектов </summary>
        [LocalizeEnumMember(Strings.SpheresRemoving, LocalizeMode.Value)]
        SpheresRemoving = 113,

        /// <summary> Слияние транзакций </summary>
        [LocalizeEnumMember(Strings.TransactionsMerging, LocalizeMode.Value)]
        TransactionsMerging = 114,

        /// <summary> Checkout </summary>
        [LocalizeEnumMember(Strings.Checkout, LocalizeMode.Value)]
        Checkout = 115,

        /// <summary> Commit (фиксация) </summary>
        [LocalizeEnumMember(Strings.Commit, LocalizeMode.Value)]
        Commit = 116,

        /// <summary> Захват объекта </summary>
        [LocalizeEnumMember(Strings.ObjectGripping, LocalizeMode.Value)]
        ObjectGripping = 117,

        /// <summary> Регулирование пространства для объектов </summary>
        [LocalizeEnumMember(Strings.ObjectSpaceAdjusting, LocalizeMode.Value)]
        ObjectSpaceAdjusting = 118,

        /// <summary> Генератор триггерного события об изменении значения одного из свойств экземпляра продукта</summary>
        [LocalizeEnumMember(Strings.ChangeInstanceProperty, LocalizeMode.Value)]
        ChangeInstanceProperty = 119,

        /// <summary> Добавление семейства для продукта </summary>
        [LocalizeEnumMember(Strings.AddingFamily, LocalizeMode.Value)]
        AddingFamily = 120,

        /// <summary> Отмена семейства продукта </summary>
        [LocalizeEnumMember(Strings.RemovingFamily, LocalizeMode.Value)]
        RemovingFamily = 121,

        /// <summary> Редактирование трубопровода </summary>
        [LocalizeEnumMember(Strings.EditingPipe, LocalizeMode.Value)]
        EditingPipe = 122,

        /// <summary> Проектирование трубопровода </summary>
        [LocalizeEnumMember(Strings.RoutingPipe, LocalizeMode.Value)]
        RoutingPipe = 123,

        /// <summary> Назначение экземпляра для отображения в заданном представлении </summary>
        [LocalizeEnumMember(Strings.SetTransparentInstanceToView, LocalizeMode.Value)]
        SetTransparentInstanceToView = 124,

        /// <summary> Добавление точки подключения к экземпляру продукта точки подключения</summary>
        [LocalizeEnumMember(Strings.AddingConnectionPoint, LocalizeMode.Value)]
        AddingConnectionPoint = 125,

        /// <summary> Создание пользовательской опции </summary>
        [LocalizeEnumMember(Strings.CreatingCustomOption, LocalizeMode.Value)]
        CreatingCustomOption = 126,

        /// <summary> Отмена спецификации на продукт </summary>
        [LocalizeEnumMember(Strings.RemovingSpecification, LocalizeMode.Value)]
        RemovingSpecification = 127,

        /// <summary> Добавление модели из IFC </summary>
        [LocalizeEnumMember(Strings.AddingModelFromIFC, LocalizeMode.Value)]
        AddingModelFromIFC = 128,

        /// <summary> Назначение ссылки на сегмент трубопровода</summary>
        [LocalizeEnumMember(Strings.SettingPipeSegmentReference, LocalizeMode.Value)]
        SettingPipeSegmentReference = 129,

        /// <summary> Задание отображения всех уровней в видах </summary>
        [LocalizeEnumMember(Strings.ShowingAllLevels, LocalizeMode.Value)]
        ShowingAllLevels = 130,

        /// <summary> Задание отображения выбранного уровня в видах </summary>
        [LocalizeEnumMember(Strings.IsolatingLevel, LocalizeMode.Value)]
        IsolatingLevel = 131,

        /// <summary> Добавление уровня </summary>
        [LocalizeEnumMember(Strings.AddingLevel, LocalizeMode.Value)]
        AddingLevel = 132,

        /// <summary> Устанавливает состав и порядок свойств продукта согласно шаблону</summary>
        [LocalizeEnumMember(Strings.SetProductPropertiesOrder, LocalizeMode.Value)]
        SetProductPropertiesOrder = 133,

        /// <summary> Перенос компонента из общего репозитория проктных объектов в ветку ППО </summary>
        [LocalizeEnumMember(Strings.ComponentImport, LocalizeMode.Value)]
        ComponentImport = 134,

        /// <summary> Переименование ветки </summary>
        [LocalizeEnumMember(Strings.RenamingBranch, LocalizeMode.Value)]
        RenamingBranch = 135,

        /// <summary> Обновление свойства согласно новой структуре </summary>
        [LocalizeEnumMember(Strings.UpdatingPropertyInCustomOption, LocalizeMode.Value)]
        UpdatingPropertyInCustomOption = 136,

        /// <summary> Удаление свойства из пользовательской опции </summary>
        [LocalizeEnumMember(Strings.RemovingPropertyFromCustomOption, LocalizeMode.Value)]
        RemovingPropertyFromCustomOption = 137,

        /// <summary> Обновление опции согласно новой структуре </summary>
        [LocalizeEnumMember(Strings.UpdatingCustomOption, LocalizeMode.Value)]
        UpdatingCustomOption = 138,

        /// <summary> Добавление свойства к пользовательской опции</summary>
        [LocalizeEnumMember(Strings.AddingPropertyToCustomOption, LocalizeMode.Value)]
        AddingPropertyToCustomOption = 139,

        /// <summary> Изменение точки подключения </summary>
        [LocalizeEnumMember(Strings.ChangingConnectionPoint, LocalizeMode.Value)]
        ChangingConnectionPoint = 140,

        /// <summary> Редактирование графического объекта </summary>
        [LocalizeEnumMember(Strings.EditingGraphicObject, LocalizeMode.Value)]
        EditingGraphicObject = 141,

        /// <summary> Импорт пользовательских опций</summary>
        [LocalizeEnumMember(Strings.CustomOptionImport, LocalizeMode.Value)]
        CustomOptionsImport = 142,

        /// <summary> Устанавливает состав и порядок спецификации продукта согласно шаблону</summary>
        [LocalizeEnumMember(Strings.SetSpecificationOrder, LocalizeMode.Value)]
        SetSpecificationOrder = 143,

        /// <summary> Добавление нового помещения </summary>
        [LocalizeEnumMember(Strings.AddingNewRoom, LocalizeMode.Value)]
        AddingNewRoom = 144,
        
        /// <summary> Установка системы в ветке </summary>
        [LocalizeEnumMember(Strings.SetSystem, LocalizeMode.Value)]
        SetSystem = 145,

        /// <summary> Добавление нового здания </summary>
        [LocalizeEnumMember(Strings.AddingNewBuilding, LocalizeMode.Value)]
        AddingNewBuilding = 146,

        /// <summary> Добавление точки к помещению </summary>
        [LocalizeEnumMember(Strings.AddingNewPointToRoom, LocalizeMode.Value)]
        AddingNewPointToRoom = 147,

        /// <summary> Удаление точки к помещению </summary>
        [LocalizeEnumMember(Strings.RemovingPointFromRoom, LocalizeMode.Value)]
        RemovingPointFromRoom = 148,

        /// <summary> Создание нового экземпляра продукта на основе шаблона </summary>
        [LocalizeEnumMember(Strings.AddingNewProductFromTemplate, LocalizeMode.Value)]
        AddingNewProductFromTemplate = 149,

        /// <summary> Продукт скопирован </summary>
        [LocalizeEnumMember(Strings.AddingProductCopy, LocalizeMode.Value)]
        AddingProductCopy = 150,

        /// <summary> Вид скопирован </summary>
        [LocalizeEnumMember(Strings.AddingViewCopy, LocalizeMode.Value)]
        AddingViewCopy = 151,

        /// <summary> Заполнение сечения трубы </summary>
        [LocalizeEnumMember(Strings.FillCrossSectionArea, LocalizeMode.Value)]
        FillCrossSectionArea = 152,

        /// <summary> Добавление параметрической графики </summary>
        [LocalizeEnumMember(Strings.AddParametricGraphic, LocalizeMode.Value)]
        AddParametricGraphic = 153,

        /// <summary> Получение точек подключения из параметрической графики </summary>
        [LocalizeEnumMember(Strings.ImportConnectionPointsFromParametricGraphic, LocalizeMode.Value)]
        ImportConnectionPointsFromParametricGraphic = 154,

        /// <summary> Замена барьерной фигуры на параметрическую графику </summary>
        [LocalizeEnumMember(Strings.ReplaceParametricGraphic, LocalizeMode.Value)]
        ReplaceParametricGraphic = 155,

        /// <summary> Конвертация точек подключения младшей версии в старшую  </summary>
        [LocalizeEnumMember(Strings.ConvertConnectionPoints, LocalizeMode.Value)]
        ConvertConnectionPoints = 156,

        /// <summary> Конвертация графических объектов младшей версии в старшую  </summary>
        [LocalizeEnumMember(Strings.ConvertGraphics, LocalizeMode.Value)]
        ConvertGraphics = 157,

        /// <summary> Реверсирование нормалей точек подключения </summary>
        [LocalizeEnumMember(Strings.ReversingConnectionPointNormal, LocalizeMode.Value)]
        ReversingConnectionPointNormal = 158,

        /// <summary> Конвертация точек при входе в вентиляционную систему </summary>
        [LocalizeEnumMember(Strings.ConvertVentilationSystemEnter, LocalizeMode.Value)]
        ConvertVentilationSystemEnter = 159,

        /// <summary> Обновление линейного объема </summary>
        [LocalizeEnumMember(Strings.UpdatingLinearVolume, LocalizeMode.Value)]
        UpdatingLinearVolume = 160,

        /// <summary> Объекты деактивированы </summary>
        [LocalizeEnumMember(Strings.ProductDeprecating, LocalizeMode.Value)]
        ProductDeprecating = 161,

        /// <summary> Объекты восстановлены </summary>
        [LocalizeEnumMember(Strings.ProductsRestoring, LocalizeMode.Value)]
        ProductsRestoring = 162,

        /// <summary> Обрезка </summary>
        [LocalizeEnumMember(Strings.Strip, LocalizeMode.Value)]
        Strip = 163,

        /// <summary> Обновление формата таблицы </summary>
        [LocalizeEnumMember(Strings.UpdatingTableViewProfile, LocalizeMode.Value)]
        UpdatingTableViewProfile = 164,

        /// <summary> Добавление табличного представления </summary>
        [LocalizeEnumMember(Strings.AddingTableView, LocalizeMode.Value)]
        AddingTableView = 165,

        /// <summary> Удаление табличного представления </summary>
        [LocalizeEnumMember(Strings.RemovingTableView, LocalizeMode.Value)]
        RemovingTableView = 166,

        /// <summary> Построение проекции </summary>
        [LocalizeEnumMember(Strings.BuildingOfProjection, LocalizeMode.Value)]
        BuildingOfProjection = 167,

        /// <summary> Экспорт компонента из ветки ППО </summary>
        [LocalizeEnumMember(Strings.ComponentExport, LocalizeMode.Value)]
        ComponentExport = 168,

        /// <summary> Обновление триггерного события об изменении шаблона оформления чертежа </summary>
        [LocalizeEnumMember(Strings.UpdatingDwgViewTemplate, LocalizeMode.Value)]
        UpdatingDwgViewTemplate = 169,

        /// <summary> Добавлен_новый_оформительский_лист </summary>
        [LocalizeEnumMember(Strings.AddingGraphicalLayout, LocalizeMode.Value)]
        AddingGraphicalLayout = 170,

        /// <summary> Примен_шаблон_оформления_черт </summary>
        [LocalizeEnumMember(Strings.ApplyDwgViewTemplate, LocalizeMode.Value)]
        ApplyDwgViewTemplate = 171, // "Применение шаблона оформления чертежа (переустановка графических символов по шаблону)"

        /// <summary> Переназначение графичемских символов по шаблону оформления </summary>
        [LocalizeEnumMember(Strings.AssignGraphicSymbolsByTemplate, LocalizeMode.Value)]
        AssignGraphicSymbolByTemplate = 172,

        /// <summary> Переназначение выносных линий по шаблону </summary>
        [LocalizeEnumMember(Strings.AssignLeadersByTemplate, LocalizeMode.Value)]
        AssignLeaderByTemplate = 173,

        /// <summary> Конвертация объектов ВЛ(старого формата) в новый формат </summary>
        [LocalizeEnumMember(Strings.ConvertLeaderTemplates, LocalizeMode.Value)]
        ConvertLeaderTemplates = 174,

        /// <summary> Выполнен импорт объектов из внешнего репозитория данных </summary>
        [LocalizeEnumMember(Strings.ImportObjectsFromExternalRepository, LocalizeMode.Value)]
        ImportObjectsFromExternalRepository = 175,

        /// <summary> Без переназначения графических символов по шаблону оформления </summary>
        [LocalizeEnumMember(Strings.DoNotAssignGraphicSymbolsByTemplate, LocalizeMode.Value)]
        DoNotAssignGraphicSymbolByTemplate = 176,

        /// <summary> Без переназначения выносных линий по шаблону </summary>
        [LocalizeEnumMember(Strings.DoNotAssignLeadersByTemplate, LocalizeMode.Value)]
        DoNotAssignLeaderByTemplate = 177,

        /// <summary> Выполнено назначение слоя экземпляру продукта</summary>
        [LocalizeEnumMember(Strings.SetInstancesLayer, LocalizeMode.Value)]
        SetInstancesLayer = 178,

        /// <summary> Выполнен сброс слоя экземпляру продукта</summary>
        [LocalizeEnumMember(Strings.ResetInstancesLayer, LocalizeMode.Value)]
        ResetInstancesLayer = 179,
    }
}
