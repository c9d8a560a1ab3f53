/*
 * Drives the add-in's start-up and shut-down through the Revit API types and checks what start-up
 * registers: one ribbon panel holding one push button bound to the project settings command, and
 * one updater. Started wraps each test body so that OnShutdown runs even when an assertion throws.
 * Shut-down empties the static UpdaterRegistry again, which the first test checks once Started has
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Galmeria.RBim.AddIn;
using Galmeria.RBim.AddIn.Commands;
using Galmeria.RBim.RPlatform.Application;
using Galmeria.RPlatform.Realization.General;
using Application = Autodesk.Revit.ApplicationServices.Application;
using Xunit;

// Under Mono, test classes run side by side sometimes load the Revit line's types wrongly (MissingMethodException for
// RevitDocument's constructor, TypeLoadException for the commands' vtables, about one run in eight), so the tests of
// this assembly run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galmeria.RBim.Tests.Exchange
{
    public class ApplicationTests
    {
        /// <summary>
        /// Collects every trace message written while it is attached, so a test can search them
        /// afterwards.
        /// </summary>
        private sealed class Listener : TraceListener
        {
            public List<string> Lines { get; } = new List<string>();
            public override void Write(string message) => Lines.Add(message);
            public override void WriteLine(string message) => Lines.Add(message);
        }

        private static void Started(Action<UIControlledApplication> test)
        {
            // Each run gets a new add-in id from a random Guid.
            var revit = new UIControlledApplication(new Application { ActiveAddInId = new AddInId(Guid.NewGuid()) });
            var application = new GalmeriaApplication();
            Assert.Equal(Result.Succeeded, application.OnStartup(revit));
            try
            {
                test(revit);
            }
            finally
            {
                application.OnShutdown(revit);
            }
        }

        [Fact]
        public void StartUpRegistersTheProjectSettingsButtonAndTheUpdater()
        {
            Started(revit =>
            {
                var button = (PushButton)Assert.Single(Assert.Single(revit.GetRibbonPanels()).GetItems());
                Assert.Equal("Параметры", button.ItemText);
                Assert.Equal(typeof(ShowProjectSettingsRevitCommand).FullName, button.ClassName);
                // The button's class name must resolve to a type in the add-in's assembly that can
                // be created without arguments.
                Assert.IsType<ShowProjectSettingsRevitCommand>(Activator.CreateInstance(typeof(GalmeriaApplication).Assembly.GetType(button.ClassName)));
                Assert.IsType<RevitUpdater>(Assert.Single(UpdaterRegistry.RegisteredUpdaters));
            });
            // Started has returned, so OnShutdown has run and no updater is left registered.
            Assert.Empty(UpdaterRegistry.RegisteredUpdaters);
        }

        [Fact]
        public void TheUpdaterDoesNothingWhileTheLicenceCheckerRefuses()
        {
            Started(revit =>
            {
                var document = new Document(new Application());
                var listener = new Listener();
                Trace.Listeners.Add(listener);
                try
                {
                    // Runs the single registered updater on a change to the project information
                    // element while the listener is attached.
                    UpdaterRegistry.RegisteredUpdaters.Single().Execute(new UpdaterData(document,
                        new List<ElementId> { document.ProjectInformation.Id }, new List<ElementId>(), new List<ElementId>()));
                }
                finally
                {
                    // Removed in finally so the global Trace.Listeners list does not keep this
                    // listener after the test.
                    Trace.Listeners.Remove(listener);
                }

                // The licence checker taken from the application's services refuses here, and the
                // updater wrote no trace line that contains the product name.
                Assert.False(GalmeriaApplication.Services.GetService<IRevitLicenseChecker>().IsValid());
                Assert.DoesNotContain(listener.Lines, l => l.Contains("Galmeria"));
            });
        }
    }
}
