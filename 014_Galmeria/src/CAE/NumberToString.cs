/*
 * Formats a conductor count as a label, with one fixed label for any count of zero or below.
 */
namespace Galmeria.CAE
{
    public class NumberToString
    {
        public static string GetStringOfNumber(int number)
        {
            if (number <= 0)
            {
                return "Без жил";
            }
            else
            {
                return number + "-жильные";
            }
        }
    }
}
