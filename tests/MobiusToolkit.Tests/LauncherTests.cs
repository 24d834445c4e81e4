/*
 * Checks how the launcher and the analysis programs share a settings file. The first test saves a
 * program and display-size choice through the launcher's private SaveAppSettings, sees a new
 * Launcher come up with that choice, and reads the same file with FFTAnalysis.CommonAppSettings.
 * The second checks the assembly attributes that the launcher's and the programs' settings folders
 * are built from.
 */
namespace MobiusToolkit.Tests {

    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using MobiusOfflineToolkitLauncher;
    using Xunit;

    public class LauncherTests {

        /// <summary>
        /// Reads a private instance field of Launcher by name.
        /// </summary>
        private static T Field<T>(Launcher launcher, string name) {
            return (T)typeof(Launcher).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(launcher);
        }

        [Fact]
        public void ChoiceSavedOnStartComesBackAndIsWhatTheProgramsRead() {
            // The parent of UserAppDataPath, one level above the version folder; the backslashes
            // are turned into the platform's separator where the path is opened and deleted.
            string settingsPath = Path.GetDirectoryName(Application.UserAppDataPath) + "\\" + Launcher.APP_SETTINGS_FILE_NAME;
            try {
                using (var launcher = new Launcher()) {
                    Assert.Equal(3, Field<ComboBox>(launcher, "_applicationComboBox").Items.Count);
                    // Index 2 is the item the second launcher shows as "FFT Analysis".
                    Field<ComboBox>(launcher, "_applicationComboBox").SelectedIndex = 2;
                    Field<RadioButton>(launcher, "_largeRadioButton").Checked = true;
                    // what Start saves before it starts the chosen program
                    typeof(Launcher).GetMethod("SaveAppSettings", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(launcher, null);
                }
                // A fresh Launcher comes up with the saved choice already selected.
                using (var launcher = new Launcher()) {
                    Assert.Equal("FFT Analysis", Field<ComboBox>(launcher, "_applicationComboBox").SelectedItem);
                    Assert.True(Field<RadioButton>(launcher, "_largeRadioButton").Checked);
                }
                using (var stream = File.OpenRead(settingsPath.Replace('\\', Path.DirectorySeparatorChar))) {
                    var read = (FFTAnalysis.CommonAppSettings)new XmlSerializer(typeof(FFTAnalysis.CommonAppSettings)).Deserialize(stream);
                    // The large choice is saved as a 1920 × 1080 display size that FFT Analysis's
                    // settings type reads.
                    Assert.Equal(new Size(1920, 1080), read.m_displaySize);
                }
            } finally {
                // Deleted even when an assertion fails, so the next run starts without a saved
                // choice.
                File.Delete(settingsPath.Replace('\\', Path.DirectorySeparatorChar));
            }
        }

        [Fact]
        public void ProgramsLookForTheLauncherSettingsWhereTheLauncherWritesThem() {
            // launcher: parent of <app data>/<Company>/<Product>/<Version>; programs: <app data>/<Company>/Mobius Offline Toolkit Launcher
            Assembly launcher = typeof(Launcher).Assembly;
            Assert.Equal("Mobius Offline Toolkit Launcher", launcher.GetCustomAttribute<AssemblyProductAttribute>().Product);
            string company = launcher.GetCustomAttribute<AssemblyCompanyAttribute>().Company;
            // All three programs must carry the launcher's company name, since that name is part
            // of the path they read.
            foreach (var program in new[] { typeof(FFTAnalysis.MainForm), typeof(MultiChBurstAnalysis.MainForm), typeof(Burst_Analysis.MainForm) }) {
                Assert.Equal(company, program.Assembly.GetCustomAttribute<AssemblyCompanyAttribute>().Company);
            }
        }
    }
}
