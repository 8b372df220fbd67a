#region

using System;
using System.Globalization;

#endregion

namespace Spatial.RADF.Core
{
    /// <summary>
    /// Class RADFContext.
    /// </summary>
    public static class RadfContext
    {
        public const string Version = "3.0.0";

        public static readonly string FileVersion;

        /// <summary>
        /// Where RADF is installed, taken from the RADF_HOME environment variable
        /// </summary>
        public static readonly string RADF_HOME;

        /// <summary>
        /// Where RADF reads/writes data from/to by default, taken from the RADF_DATA
        /// environment variable or, if that is not set, the Data folder under RADF_HOME
        /// </summary>
        public static readonly string RADF_DATA;

        /// <summary>
        /// Initializes static members of the <see cref="RadfContext"/> class.
        /// </summary>
        static RadfContext()
        {
            // Assumes Version has at least two dot-separated parts; with no dot, parts[1] throws
            // and the type initializer fails, making every member of this class unusable. For
            // "3.0.0", FileVersion is "3.0".
            string[] parts = Version.Split('.');
            FileVersion = parts[0] + "." + parts[1];

            RADF_HOME = Environment.GetEnvironmentVariable("RADF_HOME");

            RADF_DATA = Environment.GetEnvironmentVariable("RADF_DATA");

            // An empty RADF_DATA is treated like an unset one. If RADF_HOME is also unset, null
            // concatenates as empty, so RADF_DATA becomes the relative path "\Data".
            if (String.IsNullOrEmpty(RADF_DATA))
                RADF_DATA = RADF_HOME + "\\Data";

            // Set here because static field initializers run before the constructor body.
            InternalCulture = CultureInfo.InvariantCulture;

            // Matches the host name anywhere in the command line, including arguments, not only
            // the executable.
            if (Environment.CommandLine.Contains("vstesthost.exe"))
                IsInUnitTest = true;
        }

        /// <summary>
        /// The default IO culture for any RADF operation.  It defaults to
        /// CultureInfo.InvariantCulture so that internal calls can round-trip
        /// data without loss.
        /// </summary>
        public static CultureInfo InternalCulture;

        /// <summary>
        /// Determines whether code is running inside a unit test.
        /// </summary>
        public static readonly bool IsInUnitTest;

        /// <summary>
        /// Initializes this RADF context instance.
        /// </summary>
        public static void Init()
        {
            //no op... only here so it's parity with the other Spatial.X objects
        }
    }
}
