/*
 * Registers five drawing layers in the CAE layer settings when the component is activated, then
 * continues the base activation. Each layer is keyed by a type name (one of them with a "_CTEXT"
 * suffix) and given a display name, a layer name, a colour, a flag and the default line weight.
 */
using Galmeria.Acad;
using Galmeria.ModuleBase;
using Galmeria.Utils;


namespace Galmeria.SCS
{
    /// <summary>
    /// Реализует сервис CAD-посредника для добавления и контроля наличия ГОСТ-слоев.
    /// </summary>
    public class CadLayerService : CwComponent
    {
        /// <summary>
        /// Добавляет необходимые слои, если их нет, в пространство чертежа.
        /// </summary>
		public override int activate()
		{
            CAE.CaeModule.SettingsService.LayerSettings.AddLayer(
                typeof(ScsRoomContour).Name,
                "Помещения: Контур",
                "CW_ROOM_CONTOUR_LAYER",
                CwColors.HotPink,
                false,
                LineWeigh.Default
            );

		    // The room-marking layer shares the room-contour type name, with a suffix so that its
		    // key stays distinct.
		    CAE.CaeModule.SettingsService.LayerSettings.AddLayer(
		        typeof(ScsRoomContour).Name + "_CTEXT",
		        "Помещения: Обозначение",
		        "CW_ROOM_CONTOUR_MARK_LAYER",
		        CwColors.HotPink,
		        false,
		        LineWeigh.Default
		    );
            
            // ScsCcCork looks up this same ScsFitting key to place caps on the fitting layer.
            CAE.CaeModule.SettingsService.LayerSettings.AddLayer(
                typeof(ScsFitting).Name,
                "Соединительные элементы", 
                "CW_FITTING_LAYER",
                new CwColor(),
                false, 
                LineWeigh.Default
            );

            // This is the only registration here that passes true as the fifth argument.
            CAE.CaeModule.SettingsService.LayerSettings.AddLayer( 
                typeof(AcadAttributeNote).Name,
                "Выноски",
                "CW_NOTE_LAYER",
                new CwColor(),
                true,
                LineWeigh.Default
            );

            CAE.CaeModule.SettingsService.LayerSettings.AddLayer(
                typeof(ScsFloorContour).Name,
                "Этажи",
                "CW_FLOOR_CONTOUR_LAYER",
                CwColors.Chocolate,
                false,
                LineWeigh.Default
            );

		    // The base activation runs only after all layers are registered.
		    return base.activate();
		}
    }
}
