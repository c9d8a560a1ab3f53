/*
 * Creates progress showers with a given maximum, optionally with header text as well.
 */
namespace Galmeria.Studio.Forms
{
	public interface IProgressShowerFactory
	{
		IProgressShower CreateInstance(string headerText, int progressMax);
		IProgressShower CreateInstance(int progressMax);
	}
}
