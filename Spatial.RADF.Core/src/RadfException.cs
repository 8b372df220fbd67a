/*
 * Defines the framework exception and a soft-error reporter whose reaction is chosen by a static
 * policy. SoftException.Throw does nothing under None and raises a failed trace assertion under
 * Log. Under Report and Assert it also raises the ErrorReporting event. Under Throw it throws
 * RadfException, and under CriticalThrow it kills the process after the assertion.
 */
using System;
using System.Runtime.Serialization;
using System.Diagnostics;

namespace Spatial.RADF.Core
{
	[Serializable()]
	public class RadfException : Exception
	{
		/// <summary>
		/// Both public constructors call log(); the serialization constructor does not.
		/// </summary>
		public RadfException(string message)
			: base(message)
		{
			log();
		}

		public RadfException(string message, Exception innerException)
			: base(message, innerException)
		{
			log();
		}

		protected RadfException()
			: this("RadfException")
		{
		}

		protected RadfException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		protected void log()
		{
		}
	}


	public class ErrorReportEventArgs : EventArgs
	{
		private string message;
		public ErrorReportEventArgs(string message)
		{
			this.message = message;
		}

		public string Message { get { return message; } }
	}

	public static class SoftException
	{
		public enum SoftExceptionPolicy
		{
			None, Log, Report, Assert, Throw, CriticalThrow
		}

		public delegate void ErrorReportHandler(ErrorReportEventArgs op);

		/// <summary>
		/// Starts as None, the first member, so soft errors are ignored until a policy is set.
		/// </summary>
		public static SoftExceptionPolicy Policy;
		public static event ErrorReportHandler ErrorReporting;

		public static void Throw(string message)
		{
			if (Policy == SoftExceptionPolicy.Log)
			{
				Trace.Assert(false, message);
			}
			else if (Policy == SoftExceptionPolicy.Report)
			{
				Trace.Assert(false, message);
				try
				{
					if (ErrorReporting != null)
						ErrorReporting(new ErrorReportEventArgs(message));
				}
				finally
				{
				}
			}
			else if (Policy == SoftExceptionPolicy.Assert)
			{
				if (DocumentViewFacadeManager.Instance.CurrentFacade == null)
					Trace.Assert(false, message);
				else
				{
					// While the assertion is shown, the current facade's IsInteractive is turned
					// off, and then restored to its earlier value.
					bool interactive = DocumentViewFacadeManager.Instance.CurrentFacade.IsInteractive;
					DocumentViewFacadeManager.Instance.CurrentFacade.IsInteractive = false;
					Trace.Assert(false, message);
					DocumentViewFacadeManager.Instance.CurrentFacade.IsInteractive = interactive;
				}

				try
				{
					if (ErrorReporting != null)
						ErrorReporting(new ErrorReportEventArgs(message));
				}
				finally
				{
				}
			}
			else if (Policy == SoftExceptionPolicy.Throw)
			{
				throw new RadfException(message);
			}
			else if (Policy == SoftExceptionPolicy.CriticalThrow)
			{
				Trace.Assert(false, "CRITICAL_EXCEPTION: " + message);
				Process p = Process.GetCurrentProcess();
				p.Kill();
			}
		}

		public static void ThrowIf(bool condition, string message)
		{
			if (!condition)
				return;
			Throw(message);
		}
	}
}
