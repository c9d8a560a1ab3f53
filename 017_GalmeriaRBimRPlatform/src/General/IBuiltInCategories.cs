namespace Galmeria.RBim.RPlatform.General
{
    /// <summary>
    /// Встроенные категории ревита.
    /// </summary>
    public interface IBuiltInCategories
    {
        /// <summary>
        /// Прочие модели.
        /// </summary>
        RevitElementId GenericModel { get; }

        /// <summary>
        /// Аналитические пространства.
        /// </summary>
        RevitElementId AnalyticSpaces { get; }

        /// <summary>
        /// Пространства.
        /// </summary>
        RevitElementId MepSpaces { get; }

        /// <summary>
        /// Осветительные приборы.
        /// </summary>
        RevitElementId LightingFixtures { get; }

        /// <summary>
        /// Устройства освещения.
        /// </summary>
        RevitElementId LightingDevices { get; }

        /// <summary>
        /// Электрические цепи.
        /// </summary>
        RevitElementId ElectricalCircuit { get; }

        /// <summary>
        /// Информация о проекте.
        /// </summary>
        RevitElementId ProjectInformation { get; }

        /// <summary>
        /// Специализированное оборудование.
        /// </summary>
        RevitElementId SpecialityEquipment { get; }

        /// <summary>
        /// Детали выносок.
        /// </summary>
        RevitElementId DetailComponents { get; }

        /// <summary>
        /// Противопожарные устройства.
        /// </summary>
        RevitElementId FireAlarmDevices { get; }

        /// <summary>
        /// Электроарматура.
        /// </summary>
        RevitElementId ElectricalFixture { get; }

        /// <summary>
        /// Механическое оборудование.
        /// </summary>
        RevitElementId MechanicalEquipment { get; }

        /// <summary>
        /// Электрическое оборудование.
        /// </summary>
        RevitElementId ElectricalEquipment { get; }

        /// <summary>
        /// Воздушные клапаны.
        /// </summary>
        RevitElementId DuctTerminal { get; }
        
        /// <summary>
        /// Охранные устройства.
        /// </summary>
        RevitElementId SecurityDevices { get; }

        /// <summary>
        /// Материалы.
        /// </summary>
        RevitElementId Materials { get; }

        /// <summary>
        /// Рельеф.
        /// </summary>
        RevitElementId Topography { get; }

        /// <summary>
        /// Источник светового прибора.
        /// </summary>
        RevitElementId LightingFixtureSource { get; }

        /// <summary>
        /// Стены.
        /// </summary>
        RevitElementId Walls { get; }

        /// <summary>
        /// Перекрытия.
        /// </summary>
        RevitElementId Floors { get; }

        /// <summary>
        /// Двери.
        /// </summary>
        RevitElementId Doors { get; }

        /// <summary>
        /// Окна.
        /// </summary>
        RevitElementId Windows { get; }

        /// <summary>
        /// Несущие каркасы колонн.
        /// </summary>
        RevitElementId StructuralColumns { get; }

        /// <summary>
        /// Колонны.
        /// </summary>
        RevitElementId Columns { get; }

        /// <summary>
        /// Кровля.
        /// </summary>
        RevitElementId Roofs { get; }

        /// <summary>
        /// Навес над конструкцией.
        /// </summary>
        RevitElementId RoofSoffit { get; }

        /// <summary>
        /// Облицовка грани перекрытия.
        /// </summary>
        RevitElementId SlabEdge { get; }

        /// <summary>
        /// Витражная система.
        /// </summary>
        RevitElementId CurtaSystem { get; }

        /// <summary>
        /// Витражные системы.
        /// </summary>
        RevitElementId CurtainSystems { get; }

        /// <summary>
        /// Панели витражных конструкций.
        /// </summary>
        RevitElementId CurtainWallPanels { get; }

        /// <summary>
        /// Импосты витражных конструкций.
        /// </summary>
        RevitElementId CurtainWallMullions { get; }

        /// <summary>
        /// Ограждения лестниц.
        /// </summary>
        RevitElementId StairsRailing { get; }

        /// <summary>
        /// Выступы основной конструкции ограждения.
        /// </summary>
        RevitElementId RailingTermination { get; }

        /// <summary>
        /// Поручни лестниц.
        /// </summary>
        RevitElementId RailingSupport { get; }

        /// <summary>
        /// Пандусы.
        /// </summary>
        RevitElementId Ramps { get; }

        /// <summary>
        /// Лестницы.
        /// </summary>
        RevitElementId Stairs { get; }

        /// <summary>
        /// Несущие каркасы.
        /// </summary>
        RevitElementId StructuralFraming { get; }

        /// <summary>
        /// Несущие фундаменты.
        /// </summary>
        RevitElementId StructuralFoundation { get; }

        /// <summary>
        /// Элементы жесткости.
        /// </summary>
        RevitElementId StructuralStiffener { get; }

        /// <summary>
        /// Конструктивные соединения.
        /// </summary>
        RevitElementId StructConnections { get; }

        /// <summary>
        /// Воздуховоды.
        /// </summary>
        RevitElementId DuctCurves { get; }

        /// <summary>
        /// Воздуховодная изоляция.
        /// </summary>
        RevitElementId DuctInsulations { get; }

        /// <summary>
        /// Воздуховодная изоляция.
        /// </summary>
        RevitElementId DuctLining { get; }

        /// <summary>
        /// Соединительные детали воздуховодов.
        /// </summary>
        RevitElementId DuctFitting { get; }

        /// <summary>
        /// Арматура воздуховодов.
        /// </summary>
        RevitElementId DuctAccessory { get; }

        /// <summary>
        /// Гибкие воздуховоды.
        /// </summary>
        RevitElementId FlexDuctCurves { get; }

        /// <summary>
        /// Трубы.
        /// </summary>
        RevitElementId PipeCurves { get; }

        /// <summary>
        /// Изоляция труб.
        /// </summary>
        RevitElementId PipeInsulations { get; }

        /// <summary>
        /// Соединительные детали труб.
        /// </summary>
        RevitElementId PipeFitting { get; }

        /// <summary>
        /// Арматура труб.
        /// </summary>
        RevitElementId PipeAccessory { get; }

        /// <summary>
        /// Гибкие трубы.
        /// </summary>
        RevitElementId FlexPipeCurves { get; }

        /// <summary>
        /// Кабельные лотки.
        /// </summary>
        RevitElementId CableTray { get; }

        /// <summary>
        /// Соединительные детали кабельного лотка.
        /// </summary>
        RevitElementId CableTrayFitting { get; }

        /// <summary>
        /// Кабелепроводы.
        /// </summary>
        RevitElementId Conduit { get; }

        /// <summary>
        /// Соединительные детали кабелепроводов.
        /// </summary>
        RevitElementId ConductFitting { get; }

        /// <summary>
        /// Коммуникационные устройства.
        /// </summary>
        RevitElementId CommunicationDevices { get; }

        /// <summary>
        /// Устройства сбора данных.
        /// </summary>
        RevitElementId DataDevices { get; }

        /// <summary>
        /// Устройства вызова персонала.
        /// </summary>
        RevitElementId NurseCallDevices { get; }

        /// <summary>
        /// Телефонные устройства.
        /// </summary>
        RevitElementId TelephoneDevices { get; }

        /// <summary>
        /// Сантехнические приборы.
        /// </summary>
        RevitElementId PlumbingFixtures { get; }

        /// <summary>
        /// Спринклеры.
        /// </summary>
        RevitElementId Sprinklers { get; }

        /// <summary>
        /// Растения.
        /// </summary>
        RevitElementId Planting { get; }

        /// <summary>
        /// Парковки .
        /// </summary>
        RevitElementId Parking { get; }

        /// <summary>
        /// Мебель.
        /// </summary>
        RevitElementId Furniture { get; }

        /// <summary>
        /// Системы мебели.
        /// </summary>
        RevitElementId FurnitureSystems { get; }

        /// <summary>
        /// Стройплощадка.
        /// </summary>
        RevitElementId Site { get; }

        /// <summary>
        /// Антураж.
        /// </summary>
        RevitElementId Entourage { get; }

        /// <summary>
        /// Массы.
        /// </summary>
        RevitElementId Mass { get; }

        /// <summary>
        /// Оборудование.
        /// </summary>
        RevitElementId Casework { get; }

        /// <summary>
        /// Линии привязки.
        /// </summary>
        RevitElementId ReferenceLines { get; }

        /// <summary>
        /// Карниз кровли.
        /// </summary>
        RevitElementId Fascia { get; }

        /// <summary>
        /// Желоб кровельный.
        /// </summary>
        RevitElementId Gutter { get; }

        /// <summary>
        /// Потолки.
        /// </summary>
        RevitElementId Ceilings { get; }

        /// <summary>
        /// Карниз стены.
        /// </summary>
        RevitElementId Cornices { get; }
    }
}
