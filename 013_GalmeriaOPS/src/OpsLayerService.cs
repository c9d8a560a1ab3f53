/*
 * On activation, registers the drawing layers for OPS objects with the CAE layer settings, then
 * hands over to the base component's activation. Each entry is keyed by an object type's name and
 * paired with a display name and a layer name. As a result, several device types share one layer,
 * such as EQUIPMENT_COMMON or EQUIPMENT_FIRE. The notifier sound-zone marks get their own keys,
 * built from the notifier type name plus a suffix, with layer names from
 * OpsNotifierSoundZoneService and fixed colours.
 */
using Galmeria.CAE;
using Galmeria.Acad;
using Galmeria.SCS;

namespace Galmeria.OPS
{
    public sealed class OpsLayerService : Galmeria.ModuleBase.CwComponent
    {

        /// <summary>
        /// Активация службы
        /// </summary>
        public override int activate()
        {
            // Traces are keyed by the ScsTrace type but placed on an OPS-specific trace layer.
            CaeModule.SettingsService.LayerSettings.AddLayer(typeof(ScsTrace).Name, "Трассы", "CW_OPS_TRACE_LAYER" );

            CaeModule.SettingsService.LayerSettings.AddLayer(typeof(OpsBusEndDevice).Name, "Устройства окончания шлейфа", "EQUIPMENT_COMMON");
            CaeModule.SettingsService.LayerSettings.AddLayer(typeof(OpsControlDevice).Name, "ППК", "EQUIPMENT_COMMON");
            CaeModule.SettingsService.LayerSettings.AddLayer(typeof(OpsController).Name, "Сетевые устройства", "EQUIPMENT_COMMON");
            CaeModule.SettingsService.LayerSettings.AddLayer(typeof(OpsNotifier).Name, "Оповещатели", "EQUIPMENT_COMMON");

            //слои обозначений зоны звукового оповещателя
            CaeModule.SettingsService.LayerSettings.AddLayer(typeof(OpsNotifier).Name + "_AXE", "Оповещатели: Ось оповещателя", OpsNotifierSoundZoneService.AxeLayerName, Galmeria.Utils.CwColors.LightPink, false);
            CaeModule.SettingsService.LayerSettings.AddLayer(typeof(OpsNotifier).Name + "_CONE", "Оповещатели: Зона звукового оповещения", OpsNotifierSoundZoneService.ConeLayerName, Galmeria.Utils.CwColors.HotPink, false);
            CaeModule.SettingsService.LayerSettings.AddLayer(typeof(OpsNotifier).Name + "_SUPPORTING_VECTOR", "Оповещатели: Опорный отрезок", OpsNotifierSoundZoneService.SupportingVectorLayerName, Galmeria.Utils.CwColors.Red, false);

            





            // Point and linear fire detectors keep separate keys and display names but both use
            // the EQUIPMENT_FIRE layer.
            CaeModule.SettingsService.LayerSettings.AddLayer(typeof(OpsFirePointSensor).Name, "Точечные пожарные извещатели", "EQUIPMENT_FIRE");
            CaeModule.SettingsService.LayerSettings.AddLayer(typeof(OpsLinearSensor).Name, "Линейные пожарные извещатели", "EQUIPMENT_FIRE");

            CaeModule.SettingsService.LayerSettings.AddLayer(typeof(OpsGuardAnnunciator).Name, "Охранная сигнализация", "EQUIPMENT_GUARD");

            CaeModule.SettingsService.LayerSettings.AddLayer(typeof(OpsSystemControlAccessDevice).Name, "СКУД", "EQUIPMENT_SCA");

            CaeModule.SettingsService.LayerSettings.AddLayer(typeof(OpsSecurityCamera).Name, "Камеры", "EQUIPMENT_SECURITY_CAMERA");
            CaeModule.SettingsService.LayerSettings.AddLayer(typeof(OpsVideoDevice).Name, "Оборудование видеонаблюдения", "EQUIPMENT_VIDEO_DEVICES");

            CaeModule.SettingsService.LayerSettings.AddLayer(typeof(OpsControlAndOperationDevice).Name, "Устройства контроля и управления", "EQUIPMENT_CONTROL_AND_OPERATION_DEVICE");

           
            

            // Returns the base activation's result unchanged, once every layer above is
            // registered.
            return base.activate();
        }


    }
}
