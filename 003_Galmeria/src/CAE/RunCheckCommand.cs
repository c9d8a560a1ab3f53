/*
 * Opens the documentation-check window: Execute builds a list holding one
 * CheckStairRegulatoinsReport and shows it in a non-modal RunCheckForm; any exception on the way
 * is shown in an error box.
 */
using System;

namespace Galmeria.CAE
{
	/// <summary>
	/// Команда проверки документации.
	/// </summary>
	public class RunCheckCommand : StudioCommandBase
	{
		/// <summary>
		/// Конструктор команды <see cref="RunCheckCommand"/>.
		/// </summary>
		public RunCheckCommand()
		{
			Text = Strings.__________;
			Image = Images.bug16;
			
		}

		/// <summary>
		/// Выполнить команду.
		/// </summary>
		public override void Execute()
		{
			try
			{
                System.Collections.Generic.List<ICheckReports> list = new System.Collections.Generic.List<ICheckReports>();

                ICheckReports report = new CheckStairRegulatoinsReport();
                list.Add(report);

				RunCheckForm form = new RunCheckForm(list);
				form.Show();
			}
			catch (Exception ex)
			{
				// Exceptions from building the list or opening the form end here, so Execute does
				// not throw them to its caller.
				ErrorBox.Show(ex, Strings._______________, Strings.__________);
			}
		}
	}
}
