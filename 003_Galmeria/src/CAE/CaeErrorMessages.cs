/*
 * Shows an information box saying objects can only be created in model space.
 */
using static GalvaRio.Utils;

namespace Galmeria.CAE
{
    public class CaeErrorMessages
    {
        public static void NotModalSpaceError()
        {
            MessageBox.Show("Создание объектов возможно только в пространстве модели", "Создание объектов",
                Galmeria.Utils.BvMessageBoxButton.OK, Galmeria.Utils.BvMessageBoxImage.Information);
        }
    }
}
