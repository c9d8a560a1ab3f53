using System;

namespace  Galmeria.Kit.RectPropertyControl
{

    /// <summary>
    /// Маркирует свойство, которое будет показано во вкладке RectControl
    /// </summary>
    public class ShowTabOnRectControlAttribute : Attribute
    {
    }
}
