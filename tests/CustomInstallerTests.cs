/*
 * Tests for CustomInstaller: each test gets its own fresh temporary source and target folders and
 * builds an installer whose context carries pSourceDir. It runs Install with an assembly path
 * inside the target folder, then reads the target folder to check which files arrived. Dispose
 * removes both folders afterwards.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using Xunit;

namespace TeachClient.CustomSetup.Tests
{
    public class CustomInstallerTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so these initializers give each test its
        /// own empty pair of folders.
        /// </summary>
        private readonly string _source = Folder("Setup");
        private readonly string _target = Folder("Installed");

        private static string Folder(string name)
        {
            // The "N" GUID format is 32 hex digits with no dashes, so parallel or repeated runs
            // never share a folder.
            string path = Path.Combine(Path.GetTempPath(), name + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        private static CustomInstaller Installer(string sourceDir)
        {
            var installer = new CustomInstaller { Context = new InstallContext() };
            // Passing null leaves pSourceDir unset, which is the case the no-source test covers.
            if (sourceDir != null) installer.Context.Parameters["pSourceDir"] = sourceDir;
            return installer;
        }

        private void Install(string sourceDir)
        {
            CustomInstaller installer = Installer(sourceDir);
            // The assertions read from _target, so these tests rely on files landing in the folder
            // of this assembly path.
            installer.Context.Parameters["assemblypath"] = Path.Combine(_target, "TeachClient.CustomSetup.dll");
            installer.Install(new Hashtable());
        }

        private string Installed(string name)
        {
            return File.ReadAllText(Path.Combine(_target, name));
        }

        public void Dispose()
        {
            Directory.Delete(_source, true);
            Directory.Delete(_target, true);
        }

        [Fact]
        public void InstallCopiesBothFilesOverAnExistingCopy()
        {
            File.WriteAllText(Path.Combine(_source, "setting.config"), "<Settings/>");
            File.WriteAllText(Path.Combine(_source, "config.ini"), "[New]");
            File.WriteAllText(Path.Combine(_target, "config.ini"), "[Old]");
            // Wrapping the path in single quotes checks that a quoted pSourceDir still resolves to
            // the real folder.
            Install("'" + _source + "'");
            Assert.Equal("<Settings/>", Installed("setting.config"));
            Assert.Equal("[New]", Installed("config.ini"));
        }

        [Fact]
        public void InstallSkipsAMissingFileAndCopiesTheOther()
        {
            File.WriteAllText(Path.Combine(_source, "config.ini"), "[Only]");
            Install(_source);
            Assert.False(File.Exists(Path.Combine(_target, "setting.config")));
            Assert.Equal("[Only]", Installed("config.ini"));
        }

        [Fact]
        public void InstallWithoutSourceDirCopiesNothing()
        {
            File.WriteAllText(Path.Combine(_source, "config.ini"), "[Unused]");
            Install(null);
            Assert.Empty(Directory.GetFiles(_target));
        }

        [Fact]
        public void LocalPathDropsQuotesAndTrailingSlashesOnce()
        {
            CustomInstaller quoted = Installer(@"'C:\Setup\'");
            Assert.Equal(@"C:\Setup", quoted.LocalPath);
            // The parameter is changed after the first read, and the next assertion expects the
            // old value, so LocalPath is computed only once.
            quoted.Context.Parameters["pSourceDir"] = "/Other";
            Assert.Equal(@"C:\Setup", quoted.LocalPath);
            Assert.Equal("/srv/Setup", Installer("/srv/Setup/").LocalPath);
        }
    }
}
