/*
 * Supplies fixed Russian text for a dialog saying a function needs product registration.
 */
namespace Galmeria.Studio
{
    public abstract class MessageStrs
    {
        public static string BOX_MESSAGE { get { return "Данная функция недоступна. Зарегистрируйте продукт."; } }
        public static string BOX_TITLE { get { return "Регистрация продукта"; } }
    }
}
