using Galmeria.DataEnum;
using Galmeria.Localization;
using Galmeria.ModelsRepository.BasicData.Resources;

namespace Galmeria.ModelsRepository.BasicData.Leaders.Enums
{

    /// <summary>
    /// Положения точки привязки у мультислойного пояснения.
    /// Множество значений точки привязки для многострочных выносок совпадает с таким же перечислением для многострочных текстов.
    /// </summary>
    /// <msdn><![CDATA[http://help.autodesk.com/view/ACD/2012/RUS/index.html?guid=GUID-3FA17CEC-3311-4DBD-A765-51FC75F29227]]></msdn>
    [DataEnum("{0FABD309-ABAD-40BA-B3B3-C252588C9964}", true)]
    [LocalizeEnum(typeof(Strings), nameof(Strings.AttachmentPoint))]

    public enum LeaderAttachmentPoint
    {
        /// <summary>
        ///  Точка привязки с левого нижнего угла.
        /// </summary>
        [DataEnumConstantName(0)]
        [LocalizeEnumMember(nameof(Strings.BottomLeft))]
        BottomLeft = 0,

        /// <summary>
        ///  Точка привязки с правого нижнего угла.
        /// </summary>
        [DataEnumConstantName(1)]
        [LocalizeEnumMember(nameof(Strings.BottomRight))]
        BottomRight = 1,

        /// <summary>
        ///  Точка привязки с центра нижнего угла.
        /// </summary>
        [DataEnumConstantName(2)]
        [LocalizeEnumMember(nameof(Strings.BottomCenter))]
        BottomCenter = 2,

        /// <summary>
        ///  Точка привязки с левого верхнего угла.
        /// </summary>
        [DataEnumConstantName(3)]
        [LocalizeEnumMember(nameof(Strings.TopLeft))]
        TopLeft = 3,

        /// <summary>
        ///  Точка привязки с правого верхнего угла.
        /// </summary>
        [DataEnumConstantName(4)]
        [LocalizeEnumMember(nameof(Strings.TopRight))]
        TopRight = 4,

        /// <summary>
        ///  Точка привязки с центра верхнего угла.
        /// </summary>
        [DataEnumConstantName(5)]
        [LocalizeEnumMember(nameof(Strings.TopCenter))]
        TopCenter = 5,

        /// <summary>
        ///  Точка привязки с левого центра.
        /// </summary>
        [DataEnumConstantName(6)]
        [LocalizeEnumMember(nameof(Strings.MiddleLeft))]
        MiddleLeft = 6,

        /// <summary>
        ///  Точка привязки с правого центра.
        /// </summary>
        [DataEnumConstantName(7)]
        [LocalizeEnumMember(nameof(Strings.MiddleRight))]
        MiddleRight = 7,

    }
}
