// Stands in for the setup host: it does what a Windows setup's install custom action does, and no more.
using System.Collections;
using System.Configuration.Install;

namespace TeachClient.CustomSetup.Example
{
    internal static class Program
    {
        /// <summary>
        /// Runs CustomInstaller.Install with the source folder given as the first argument.
        /// </summary>
        private static void Main(string[] args)
        {
            var installer = new CustomInstaller { Context = new InstallContext() };
            installer.Context.Parameters["pSourceDir"] = args[0];
            installer.Context.Parameters["assemblypath"] = typeof(CustomInstaller).Assembly.Location;
            installer.Install(new Hashtable());
        }
    }
}
