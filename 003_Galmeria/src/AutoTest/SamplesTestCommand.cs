/*
 * Runs the sample-project tests with VisualDiff switched on and discards the returned messages.
 * The finally block sets VisualDiff back to false even if TestSamples throws.
 */
using Galmeria.CAE.AutoTest;
using Galmeria.Studio.Core;
using Galmeria.Studio.UnitTest;
using Galmeria.Studio.Utils;
using System.Collections.Generic;

namespace Galmeria.AutoTest
	{
	public class SamplesTestCommand : ICommand
		{
		public bool Supported
			{
			get
				{
				return true;
				}
			}

		public bool Enabled
			{
			get
				{
				return true;
				}
			}

		public object Target
			{
			get
				{
				return null;
				}
			set
				{
				}
			}

		public void Do()
			{
			try
				{
				Test.VisualDiff = true;
				List<TestMessage> messages;
				Test.TestSamples(out messages);
				}
			finally
				{
				Test.VisualDiff = false;
				}
			}
		}
	}
