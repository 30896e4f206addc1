/*
 * Checks each part in one of two ways. Most parts are built as separate programs: Run starts one
 * with dotnet, and the test compares the lines it printed. The rest are called in-process through
 * the Unity container and the iOS launcher that the tests reference. Run finds a part's output by
 * reusing the tests' own output layout, so each part must be built with the same configuration and
 * target as the tests.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using iPhoneApp;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.Configuration;
using MonoTouch.UIKit;
using NUnit.Framework;
using PclLibrary;
using UnityIssue1;

namespace Tests
{
    [TestFixture]
    public class PartTests
    {
        /// <summary>
        /// Three levels up from the output directory: a test directory of tests/bin/Debug/x gives
        /// tests.
        /// </summary>
        private static readonly string TestsFolder = Path.GetFullPath(Path.Combine(TestContext.CurrentContext.TestDirectory, "..", "..", ".."));

        /// <summary>
        /// Runs a part's program with dotnet in its own output folder, standard input closed, and returns its
        /// output lines once it has exited 0.
        /// </summary>
        private static string[] Run(string part, string assembly)
        {
            // The relative path from the tests folder, bin/Debug/x in that example, is added under
            // ../part; so "010_UnityNestedContainer3/Program2" is looked for in
            // 010_UnityNestedContainer3/Program2/bin/Debug/x.
            string folder = Path.Combine(TestsFolder, "..", part, Path.GetRelativePath(TestsFolder, TestContext.CurrentContext.TestDirectory));
            ProcessStartInfo startInfo = new ProcessStartInfo("dotnet", assembly + ".dll")
            {
                WorkingDirectory = folder,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            using (Process process = Process.Start(startInfo))
            {
                // With input closed, a ReadLine in the program returns null at once instead of
                // waiting forever.
                process.StandardInput.Close();
                // Output is read to the end before WaitForExit; otherwise a child that fills the
                // output pipe would block and both would wait.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // The output goes in as the message, so a nonzero exit shows what the program
                // printed.
                Assert.That(process.ExitCode, Is.EqualTo(0), output);
                // Empty entries are dropped, which removes the empty piece after the final newline
                // as well as blank lines.
                return output.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        [Test]
        public void ConsoleApplication2_resolves_one_Foo_for_both_interfaces()
        {
            string[] lines = Run("001_ConsoleApplication2", "ConsoleApplication2");
            Assert.That(lines, Has.Length.EqualTo(2));
            // The name is empty, and the hash code may be negative.
            Assert.That(lines[0], Does.Match(@"^hashCode = -?\d+ \| name = $"));
            // Equal lines mean equal hash codes, which is how the test takes the two interfaces to
            // have given one instance.
            Assert.That(lines[1], Is.EqualTo(lines[0]));
        }

        [Test]
        public void PclLibrary_gives_its_name()
        {
            Assert.That(new TestClass().GetName(), Is.EqualTo("Alex"));
        }

        [Test]
        public void ConsoleApplication1_loads_its_configuration_silently()
        {
            // Any line of output, such as a warning, fails this test.
            Assert.That(Run("004_ConsoleApplication1", "ConsoleApplication1"), Is.Empty);
        }

        [Test]
        public void TestApp_calls_the_nested_class_mapped_in_its_configuration()
        {
            Assert.That(Run("005_TestApp", "TestApp"), Is.EqualTo(new[] { "Inside concrete class." }));
        }

        [Test]
        public void TestApp_without_configuration_fails_on_the_section_and_on_the_unmapped_interface()
        {
            // The test host's own configuration has no "unity" section.
            Assert.Throws<ConfigurationErrorsException>(() => new UnityContainer().LoadConfiguration());
            // The message must name ITest rather than Test2, so the failure comes while resolving
            // a dependency; Build puts the abstract type's full name in it.
            Exception exception = Assert.Throws<InvalidOperationException>(() => new UnityContainer().Resolve<TestApp.Test2>());
            Assert.That(exception.Message, Does.Contain(typeof(TestApp.ITest).FullName));
        }

        [Test]
        public void ConsoleApplication3_exits_cleanly()
        {
            Run("006_ConsoleApplication3", "ConsoleApplication3");
        }

        [Test]
        public void UnityIssue1_MockDatabase_ends_with_the_connection_string_of_Initialize()
        {
            // Reads 007_UnityIssue1's App.config directly, since the test host's configuration has
            // no unity section; a container name that is missing from the section throws
            // KeyNotFoundException.
            ExeConfigurationFileMap map = new ExeConfigurationFileMap { ExeConfigFilename = Path.Combine(TestsFolder, "..", "007_UnityIssue1", "App.config") };
            UnityConfigurationSection section = (UnityConfigurationSection)ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None).GetSection("unity");
            IUnityContainer container = new UnityContainer();
            section.Containers["containerOne"].Configure(container);

            IMockDatabaseContract db = container.Resolve<IMockDatabaseContract>("Original");

            Assert.That(db, Is.InstanceOf<MockDatabase>());
            // Build runs injection methods after the constructor, so the string that Initialize
            // was given replaces any value that construction set.
            Assert.That(db.ConnectionString, Is.EqualTo("Data Source=initialize"));
        }

        [Test]
        public void IPhoneApp_launch_bootstraps_the_container()
        {
            // Empty input makes the launcher's ReadLine return at once, so Main goes straight on
            // to WillTerminate.
            Console.SetIn(new StringReader(""));
            UIApplication.Main(new string[0], null, "AppDelegate");
            // The static Container must still be set after both launching and termination have
            // run.
            Assert.That(AppDelegate.Container, Is.Not.Null);
        }

        [Test]
        public void UnityNestedContainer3_child_dependency_is_shared_and_disposed_with_the_child()
        {
            Assert.That(Run("010_UnityNestedContainer3", "UnityNestedContainer3"), Is.EqualTo(new[]
            {
                "childB and parentB are same", "parentB uses Child's A", "parentB.A is now disposed: True",
            }));
        }

        [Test]
        public void UnityNestedContainer3_second_program_shows_the_parent_instance_changed()
        {
            // A subfolder part has its own output folder, but its assembly keeps the same name.
            Assert.That(Run("010_UnityNestedContainer3/Program2", "UnityNestedContainer3"), Is.EqualTo(new[]
            {
                "Root", "False", "ChangedTrue", "Changed", "True", "Changed2", "False",
            }));
        }
    }
}
