using System;
using System.Configuration.Install;
using System.IO;

//------------------------
// To make it easier this solution, i'll briefly inform you on how the solution works. The Install
// method in the below class will run when you do an installation from your Setup. There are other
// methods as well based on the situation Commit, rollback etc. but you can override it only when you
// really need to take some action. Also the Context parameter is the main object which will give you the
// source folder path, target folder path and some other parameters.
namespace TeachClient.CustomSetup
{
    /// <summary>
    /// This class has the method implementation for the custom action. This needs to derive from Installer class
    /// and the RunInstaller attribute needs to be set to true. Also make sure the assembly reference of the 
    /// same is included in the setup project.
    /// </summary>
    [System.ComponentModel.RunInstaller(true)]
    public partial class CustomInstaller : Installer
    {
        private string _path;

        /// <summary>
        /// Method which will be called if the custom action type is install. Install is trigered when we run 
        /// Setup.exe or .msi file for installing the application.
        /// </summary>
        /// <param name="stateSaver"></param>
        public override void Install(System.Collections.IDictionary stateSaver)
        {
            // The base install runs first, so the target folder exists before copying.
            base.Install(stateSaver);
            // Any failure in either copy is swallowed, so a bad source path or locked file never
            // fails the install.
            try {
                string path = Path.Combine(LocalPath, "setting.config");
                // Each file is optional and overwrites an existing copy in the install folder.
                if (File.Exists(path)) {
                    File.Copy(path
                        , Path.Combine(InstallPath, "setting.config")
                        , true);
                }

                path = Path.Combine(LocalPath, "config.ini");
                if (File.Exists(path)) {
                    File.Copy(path
                        , Path.Combine(InstallPath, "config.ini")
                        , true);
                }
            } catch (Exception) { }
        }

        public string LocalPath {
            get {
                // The result is cached in _path, so Context is read only on the first call that
                // finds the field empty.
                if (string.IsNullOrEmpty(_path)) {
                    // Remove the quotes first, then trailing slashes, so a value like 'C:\Setup\'
                    // becomes C:\Setup. Throws if pSourceDir is missing.
                    _path = Context.Parameters["pSourceDir"];
                    if (_path.StartsWith("'")) _path = _path.Substring(1);
                    _path = _path.TrimEnd('\'').TrimEnd('\\', '/');
                }
                return _path;
            }
        }

        public string InstallPath {
            get {
                // assemblypath holds this installer DLL's full path, so its folder is taken as the
                // install folder.
                return Path.GetDirectoryName(Context.Parameters["assemblypath"]);
            }
        }
    }
}
