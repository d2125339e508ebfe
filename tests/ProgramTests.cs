/*
 * Drives the main window on the test thread. The tests check the paths read at start, the sample
 * defaults when there is no settings file, the second-copy exit under the one-copy mutex, the
 * version dialog opened from the menu, and that the help file is present. They share clsCommon's
 * statics and the settings file, so they run one at a time.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Timer = System.Windows.Forms.Timer;
using System.Windows.Forms;
using ImageSynthesis;
using Xunit;

// The tests share clsCommon's statics and the settings file, and drive WinForms: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ImageSynthesis.Tests
{
    public class ProgramTests
    {
        private static void ClearPaths()
        {
            // Blanks the shared paths so that later assertions see only what the window's start
            // filled in.
            clsCommon.DEF_LOAD_BASEFILE = clsCommon.DEF_LOAD_TRANSFILE = clsCommon.DEF_DATA_IMAGEFILE = "";
        }

        [Fact]
        public void Start_ReadsThePathsTheLastRunWrote()
        {
            // This replaces any settings file beside the test executable.
            clsCreateIniFile.WriteIniSystem_Key("/pics/base.bmp", "/pics/trans.gif", "/out/merged.jpg");
            ClearPaths();
            using (frm_Main f = new frm_Main())
            {
                // Showing the window runs its Load, which must bring the written paths back into
                // clsCommon.
                f.Show();
                Assert.Equal(clsCommon.gVersion_String, f.Text);
                Assert.Equal("/pics/base.bmp", clsCommon.DEF_LOAD_BASEFILE);
                Assert.Equal("/pics/trans.gif", clsCommon.DEF_LOAD_TRANSFILE);
                Assert.Equal("/out/merged.jpg", clsCommon.DEF_DATA_IMAGEFILE);
            }
        }

        [Fact]
        public void Start_WithoutSettingsFile_LeavesBlanksForTheSampleDataDefaults()
        {
            // File.Delete does not throw when the file is already gone.
            File.Delete(clsCreateIniFile.DEF_INI_FILE);
            clsCommon.DEF_LOAD_BASEFILE = "left from before";
            clsCreateIniFile.ReadIniSystem_Key();
            // Reading with no file must leave earlier values untouched.
            Assert.Equal("left from before", clsCommon.DEF_LOAD_BASEFILE);

            ClearPaths();
            using (frm_Main f = new frm_Main())
            {
                f.Show();
                // With blank paths the window fills in the sample picture. The path is joined with
                // backslashes onto the trimmed application folder.
                Assert.Equal(clsCommon.Get_AppPath() + "\\SampleData\\BaseFile.bmp", clsCommon.DEF_LOAD_BASEFILE);
                Assert.Equal("OutFile", clsCommon.Get_File_Name_Without(clsCommon.DEF_DATA_IMAGEFILE));
            }
            // The sample pictures must be deployed beside the executable.
            Assert.True(File.Exists(Path.Combine(clsCommon.Get_AppPath(), "SampleData", "BaseFile.bmp")));
            Assert.True(File.Exists(Path.Combine(clsCommon.Get_AppPath(), "SampleData", "TransFile.bmp")));
        }

        [Fact]
        public void SecondCopy_Exits_WithoutTheStartupScreen()
        {
            // The earlier tests' windows hold the one-copy mutex on this thread, so a first copy
            // on another thread holds a mutex of its own in its place.
            FieldInfo field = typeof(frm_Main).GetField("mutex", BindingFlags.NonPublic | BindingFlags.Static);
            // The real mutex is kept so it can be restored in finally.
            object own = field.GetValue(null);
            using (Mutex mutex = new Mutex(false))
            using (ManualResetEvent held = new ManualResetEvent(false))
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                // The thread owns the substitute mutex until done is set, so frm_Main finds it
                // held by another copy.
                Thread first = new Thread(() => { mutex.WaitOne(); held.Set(); done.WaitOne(); mutex.ReleaseMutex(); });
                first.Start();
                // The field is swapped only after the other thread truly owns the mutex.
                held.WaitOne();
                field.SetValue(null, mutex);
                // The settings file and the static now differ. If the startup screen had run,
                // DEF_LOAD_BASEFILE would become "/pics/base.bmp".
                clsCreateIniFile.WriteIniSystem_Key("/pics/base.bmp", "", "");
                clsCommon.DEF_LOAD_BASEFILE = "left from before";
                try
                {
                    using (frm_Main second = new frm_Main())
                    {
                        second.Show();
                    }
                    // The startup screen would have read the settings file.
                    Assert.Equal("left from before", clsCommon.DEF_LOAD_BASEFILE);
                }
                finally
                {
                    // The real mutex is restored before the other thread is released. Join waits
                    // until it has let go of the substitute mutex before that mutex is disposed.
                    field.SetValue(null, own);
                    done.Set();
                    first.Join();
                }
            }
        }

        [Fact]
        public void VersionMenu_ShowsTheVersionDialog_AndOkClosesIt_WithoutLoadingTheMainWindowAgain()
        {
            using (frm_Main main = new frm_Main())
            {
                int loads = 0;
                main.Load += (s, e) => loads++;
                main.Show();
                string shown = null;
                // A Forms timer ticks on this thread even while the modal dialog runs its own
                // message loop. It is the only way to reach the dialog while PerformClick blocks.
                Timer timer = new Timer();
                timer.Interval = 100;
                timer.Tick += (s, e) =>
                {
                    frm_Version version = Application.OpenForms.OfType<frm_Version>().FirstOrDefault();
                    if (version != null)
                    {
                        timer.Stop();
                        shown = version.Controls.OfType<Label>().Single().Text;
                        // Pressing the dialog's OK ends its modal loop, and PerformClick on the
                        // menu then returns.
                        version.AcceptButton.PerformClick();
                    }
                };
                timer.Start();

                ((ToolStripMenuItem)typeof(frm_Main).GetField("バージョン情報ToolStripMenuItem", BindingFlags.NonPublic | BindingFlags.Instance)
                    .GetValue(main)).PerformClick();

                timer.Dispose();
                Assert.Equal(clsCommon.gVersion_String, shown);
                // Load has fired once, from Show. Opening the dialog did not raise it again.
                Assert.Equal(1, loads);
            }
        }

        [Fact]
        public void Help_TheHelpFileStandsInTheApplicationFolder()
        {
            // The help file must be deployed in the application folder.
            Assert.True(File.Exists(Path.Combine(clsCommon.Get_AppPath(), "help.chm")));
        }
    }
}
