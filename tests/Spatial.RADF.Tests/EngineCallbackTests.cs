/*
 * Calls RadfDoc's private CheckExitProcess by reflection. It gives true for the running test
 * process's id and false for the id of a process that has started and exited.
 */
using System.Diagnostics;
using System.Reflection;
using Spatial.RADF.Core;
using Spatial.RADF.WPF;
using Xunit;

namespace Spatial.RADF.Tests
{
	/// <summary>
	/// The engine calls these through the delegates that RadfDoc hands it.
	/// </summary>
	public class EngineCallbackTests
	{
		[Fact]
		public void AProcessThatHasExitedIsReportedAsGone()
		{
			RadfDoc doc = RadfDoc.MakeNewDocument(new UId(1), false);
			MethodInfo check = typeof(RadfDoc).GetMethod("CheckExitProcess", BindingFlags.NonPublic | BindingFlags.Instance);
			long id;
			// true is the shell command that exits at once; waiting for it before reading its id
			// makes sure it is gone.
			using (Process process = Process.Start("true"))
			{
				process.WaitForExit();
				id = process.Id;
			}

			Assert.True((bool)check.Invoke(doc, new object[] { (long)Process.GetCurrentProcess().Id }));
			Assert.False((bool)check.Invoke(doc, new object[] { id }));
		}
	}
}
