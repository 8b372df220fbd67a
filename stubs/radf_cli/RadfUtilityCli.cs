// Stand-in for the modelling engine's command interface (radf_cli) and the feature engines'
// wrappers (radf_sketch_cli, radf_debug_cli, radf_acis_cli). Every command is executable and
// none is on; running a command, or a dialog's OK, Cancel or update, has no effect.
namespace radf_cli
{
    public static class RadfUtilityCli
    {
        public static void RunCommand(string command) { }
        public static void ExitCommand() { }
        public static void DebugCommand(string command) { }
        public static void ProcessUpdate() { }
        public static void ProcessOkButton() { }
        public static void ProcessCancelButton() { }
    }

    public class RadfCommandStatusCli
    {
        public RadfCommandStatusCli(string commandId)
        {
        }

        public bool IsStatusExacutable() { return true; }
        public bool IsStatusOn() { return false; }
    }

    public class RadfOptionsCli
    {
        public string Get_RADF_OPT_HOOPS_DRIVER_TYPE() { return ""; }
    }
}

namespace radf_sketch_cli
{
    public class RadfSketchCli
    {
    }
}

namespace radf_debug_cli
{
    public class RadfDebugCli
    {
    }
}

namespace radf_acis_cli
{
    public class RadfAcisCli
    {
    }
}
