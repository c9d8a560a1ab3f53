/*
 * Declares two drawing-mode enums whose attributes pair each value with a display label.
 */
namespace Galmeria.ComplexElemLib.Module.Trace3dGenerator {

    [Galmeria.Reflection.Enum(TraceDrawType.SOLID, "Твердотельное", TraceDrawType.CARCAS, "Каркасное")]
    public enum TraceDrawType {

        SOLID,
        CARCAS
    }

    [Galmeria.Reflection.Enum(UgoDrawType.UGO, "УГО", UgoDrawType.BOX, "Куб")]
    public enum UgoDrawType {

        /// <summary>
        /// BOX, declared first, is the default zero value.
        /// </summary>
        BOX,
        UGO,
    }
}
