/*
 * Groups four child checks under one parent check whose display text and check name are set in the
 * constructor.
 */
namespace Galmeria.CAE
{
    public class PostCheck : CaeBaseCheck
    {
        public PostCheck()
        {
            Text = "Стояки";
            _nameOfCheck = "Проверки корректности стояков";

            AddChildCheck(new LinkPostCheck());
            AddChildCheck(new PostNameCheck());
            AddChildCheck(new PostFloorCheck());
            AddChildCheck(new PostIntegrityCheck());
        }
    }
}
