/*
 * State a progress callback updates: the current value, its text and the header text.
 */
namespace Galmeria.Studio.Forms
{
	public interface IProgressState
	{
		int ProgressValue { get; set; }
		string ProgressText { get; set; }
		string ProgressHeaderText { get; set; }
	}
}
