/*
 * Start takes a DoWorkWithProgress callback that receives an IProgressState; the maximum is
 * nullable and the header is text.
 */
using System;

namespace Galmeria.Studio.Forms
{
	public delegate void DoWorkWithProgress(IProgressState state);

	 public interface IProgressShower
	{
		void Start(DoWorkWithProgress work);

		Int32? ProgressMaximum { get; set; }
		string ProgressHeaderText { get; set; }
	}
}
