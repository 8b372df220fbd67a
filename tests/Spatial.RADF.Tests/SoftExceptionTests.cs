/*
 * Checks each SoftException policy: None does nothing, Log asserts, Report asserts and raises
 * ErrorReporting, Assert also pauses the current panel while the assert runs, and Throw raises
 * RadfException. ThrowIf with a false condition does nothing under any policy.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Spatial.RADF.Core;
using Xunit;

namespace Spatial.RADF.Tests
{
	/// <summary>
	/// xUnit calls Dispose after each test, which unhooks the report handler, sets the policy back
	/// to None and restores the saved trace listeners.
	/// </summary>
	[Collection("Core")]
	public class SoftExceptionTests : IDisposable
	{
		/// <summary>
		/// Takes the asserts in place of a dialog, and notes whether the current panel was then
		/// interactive.
		/// </summary>
		private class AssertListener : TraceListener
		{
			public readonly List<string> Failures = new List<string>();
			public bool InteractiveAtFailure;

			public override void Fail(string message, string detailMessage)
			{
				Failures.Add(message);
				IDocumentViewFacade facade = DocumentViewFacadeManager.Instance.CurrentFacade;
				// IsInteractive is read at the moment of the assert, before SoftException can
				// restore the panel.
				InteractiveAtFailure = facade != null && facade.IsInteractive;
			}

			public override void Write(string message) { }
			public override void WriteLine(string message) { }
		}

		private readonly AssertListener listener = new AssertListener();
		private readonly TraceListener[] savedListeners;
		private readonly List<string> reported = new List<string>();

		public SoftExceptionTests()
		{
			// The listeners are saved before Clear so that Dispose can put them back; afterwards
			// only this listener receives Fail.
			savedListeners = Trace.Listeners.Cast<TraceListener>().ToArray();
			Trace.Listeners.Clear();
			Trace.Listeners.Add(listener);
			SoftException.ErrorReporting += report;
		}

		public void Dispose()
		{
			SoftException.ErrorReporting -= report;
			SoftException.Policy = SoftException.SoftExceptionPolicy.None;
			Trace.Listeners.Clear();
			Trace.Listeners.AddRange(savedListeners);
		}

		private void report(ErrorReportEventArgs e)
		{
			reported.Add(e.Message);
		}

		[Theory]
		[InlineData(SoftException.SoftExceptionPolicy.None, false, false)]
		[InlineData(SoftException.SoftExceptionPolicy.Log, true, false)]
		[InlineData(SoftException.SoftExceptionPolicy.Report, true, true)]
		public void PoliciesAssertAndReportAndCarryOn(SoftException.SoftExceptionPolicy policy, bool asserts, bool reports)
		{
			SoftException.Policy = policy;

			SoftException.Throw("failed");
			// Only the first message is expected in both lists, so a false condition must add
			// nothing.
			SoftException.ThrowIf(false, "not failed");

			Assert.Equal(asserts ? new[] { "failed" } : new string[0], listener.Failures);
			Assert.Equal(reports ? new[] { "failed" } : new string[0], reported);
		}

		[Fact]
		public void AssertPausesTheCurrentPanelAndReports()
		{
			// Emptying the list first makes the new facade the current one that the assert pauses.
			while (DocumentViewFacadeManager.Instance.DocumentViewFacades.Count > 0)
				DocumentViewFacadeManager.Instance.RemoveAt(0);
			TestFacade facade = DocumentViewFacadeManagerTests.NewFacade();
			SoftException.Policy = SoftException.SoftExceptionPolicy.Assert;

			SoftException.Throw("failed");

			Assert.Equal(new[] { "failed" }, listener.Failures);
			// The panel was not interactive during the assert and is interactive again afterwards;
			// under this policy the message is also reported.
			Assert.False(listener.InteractiveAtFailure);
			Assert.True(facade.IsInteractive);
			Assert.Equal(new[] { "failed" }, reported);
		}

		[Fact]
		public void ThrowPolicyThrows()
		{
			SoftException.Policy = SoftException.SoftExceptionPolicy.Throw;

			SoftException.ThrowIf(false, "not failed");
			RadfException e = Assert.Throws<RadfException>(() => SoftException.ThrowIf(true, "failed"));

			Assert.Equal("failed", e.Message);
			// Under Throw the failure becomes an exception carrying the message, and no assert
			// reaches the listener.
			Assert.Empty(listener.Failures);
		}
	}
}
