/*
 * Drives the updater's one shared window through UpdaterWindow, and plays the serial console with
 * a SerialConsole pseudo-terminal on COM3, checking both what the console receives and how the
 * form's controls change. Tests run in name order because the form's settings are static, so one
 * test can leave state for the next. Each test picks a console type and a port by index and writes
 * a fresh update file. Clicks whose handler shows a message box or sends for a long time are begun
 * with Start, answered with CloseMessageBox or WaitFor, and ended with Finish.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SerialConsoleUpdater.Tests
{
    /// <summary>The jobs of the updater, each as a user does it in the one window.</summary>
    [TestCaseOrderer("SerialConsoleUpdater.Tests.ByName", "SerialConsoleUpdater.Tests")]
    public class Form1Tests : IClassFixture<UpdaterWindow>
    {
        /// <summary>
        /// Indexes into the lists that Job1 checks: 0 is "SCS 4000", 2 is "SCS 4400", and port
        /// index 2 is "COM3", the name SerialConsole.Port uses.
        /// </summary>
        private const int Scs4000 = 0, Scs4400 = 2, Com3 = 2;
        /// <summary>
        /// Eighty-six '0' characters: the second header line expected before a plain file's lines
        /// in Job4b.
        /// </summary>
        private static readonly string Zeros = new string('0', 86);
        private readonly UpdaterWindow window;

        public Form1Tests(UpdaterWindow window)
        {
            this.window = window;
        }

        /// <summary>
        /// Static because xUnit makes a new Form1Tests for each test, so names stay distinct for
        /// the whole run: update1.txt, update2.txt and so on.
        /// </summary>
        private static int files;

        /// <summary>A new update file with the given lines, each ended with CR LF.</summary>
        private static string UpdateFile(params string[] lines)
        {
            string path = Path.GetFullPath("update" + ++files + ".txt");
            // Every line gets CR LF, the last one included: ("a", "b") becomes "a\r\nb\r\n".
            File.WriteAllText(path, string.Concat(lines.Select(line => line + "\r\n")));
            return path;
        }

        /// <summary>
        /// Sets the port to COM3 every time, so the program opens the pseudo-terminal that the
        /// current SerialConsole made.
        /// </summary>
        private void Choose(int consoleType, string file)
        {
            window.Pick("consoleTypeComboBox", consoleType);
            window.Pick("PortCB", Com3);
            window.Ui(() => window.Get<TextBox>("UpdateFileTextBox").Text = file);
        }

        private void Update()
        {
            // Press waits for the click handler to return, so this suits only runs that show no
            // message box.
            window.Press("UpdateSerialConsoleButton");
        }

        [Fact]
        public void Job1_StartOpensTheWindowWithConsoleTypesAndPorts()
        {
            Assert.Equal("Contoso Console Updater", window.Ui(() => window.Form.Text));
            Assert.True(window.Ui(() => Form.ActiveForm == window.Form));
            Assert.Equal(new[] { "SCS 4000", "SCS 4070", "SCS 4400", "SCS 4600", "SCS 5000" },
                window.Ui(() => window.Get<ComboBox>("consoleTypeComboBox").Items.Cast<string>().ToArray()));
            Assert.Equal(Enumerable.Range(1, 16).Select(n => "COM" + n),
                window.Ui(() => window.Get<ComboBox>("PortCB").Items.Cast<string>().ToArray()));
        }

        [Fact]
        public void Job2a_UpdateWithNoConsoleTypeRefuses()
        {
            // Disposing kills the console process and deletes COM3, so the next test starts with
            // an empty record.
            using (var console = new SerialConsole())
            {
                window.Pick("PortCB", Com3);
                window.Ui(() => window.Get<TextBox>("UpdateFileTextBox").Text = UpdateFile("line"));

                // The handler blocks in the message box until it is closed, so a waiting Invoke
                // here would never return.
                var pressed = window.Start("UpdateSerialConsoleButton");
                Assert.StartsWith("A console type must be selected.", window.CloseMessageBox());
                window.Finish(pressed);

                // An empty record shows the refusal came before anything was written.
                Assert.Equal("", console.Received);
            }
        }

        [Fact]
        public void Job2b_ConsoleTypeSetsTheBaudRate()
        {
            using (var console = new SerialConsole())
            {
                Choose(Scs4400, UpdateFile("line"));
                Update();
                Assert.Equal("speed 9600 baud", console.Speed());

                Choose(Scs4000, UpdateFile("line"));
                Update();
                Assert.Equal("speed 57600 baud", console.Speed());
            }
        }

        [Fact]
        public void Job3_BrowsePutsTheChosenPathIntoTheUpdateFileBox()
        {
            string path = UpdateFile("line");
            var pressed = window.Start("searchButton");
            window.CloseDialog(f => f.Text == "Open", f => null, dialog =>
            {
                // Flattens one level: each top-level control of the dialog followed by its
                // children.
                var all = dialog.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>().Prepend(c)).ToList();
                all.OfType<ComboBox>().First(c => c.Text == "Update File").Text = path;
                all.OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
            });
            window.Finish(pressed);

            Assert.Equal(path, window.Ui(() => window.Get<TextBox>("UpdateFileTextBox").Text));
        }

        [Fact]
        public void Job4a_UpdateWithNoPortOrOneThatDoesNotOpenRefuses()
        {
            using (var console = new SerialConsole())
            {
                Choose(Scs4400, UpdateFile("line"));
                // Index -1 clears the selection, so no port is chosen.
                window.Pick("PortCB", -1);

                var pressed = window.Start("UpdateSerialConsoleButton");
                Assert.StartsWith("A port must be selected.", window.CloseMessageBox());
                window.Finish(pressed);

                // Index 3 is COM4, which has no pseudo-terminal, so opening it fails.
                window.Pick("PortCB", Com3 + 1);
                pressed = window.Start("UpdateSerialConsoleButton");
                Assert.StartsWith("Console not communicating.", window.CloseMessageBox());
                window.Finish(pressed);
                Assert.True(window.Ui(() => window.Get<Button>("UpdateSerialConsoleButton").Visible));

                Assert.Equal("", console.Received);
            }
        }

        [Fact]
        public void Job4b_UpdateSendsAPlainFileBehindAGeneratedHeader()
        {
            using (var console = new SerialConsole())
            {
                Choose(Scs4400, UpdateFile("first", "second", "third"));
                Update();

                // Three file lines plus two header lines make the 5 sent lines that the progress
                // label counts.
                Assert.Equal("SCS4400P5F\r\n" + Zeros + "\r\nfirst\r\nsecond\r\nthird\r\n", console.Received);
                Assert.True(window.Ui(() => window.Get<ProgressBar>("progressBar").Visible));
                Assert.Equal("Progress: ( 5 of 5 )", window.Ui(() => window.Get<Label>("ProgressLabel").Text));
                // Reads the form's private static port by reflection to check it was closed after
                // the send.
                var port = (System.IO.Ports.SerialPort)typeof(Form1).GetField("serialPort1",
                    System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
                Assert.False(port.IsOpen);
            }
        }

        [Fact]
        public void Job4c_UpdateSendsAFileThatStartsWithScsAsItIs()
        {
            using (var console = new SerialConsole())
            {
                // A file starting with "SCS" gets no header: 4 lines sent, so "4 of 4".
                Choose(Scs4000, UpdateFile("SCS4000P4F", "count", "data 1", "data 2"));
                Update();

                Assert.Equal("SCS4000P4F\r\ncount\r\ndata 1\r\ndata 2\r\n", console.Received);
                Assert.Equal("Progress: ( 4 of 4 )", window.Ui(() => window.Get<Label>("ProgressLabel").Text));
            }
        }

        [Fact]
        public void Job4d_FailedWriteShowsConsoleNotCommunicating()
        {
            // The console takes no data, so a write waits out the port's 40 s write timeout:
            // twice at most, as the pseudo-terminal still takes one last piece after the first.
            using (var console = new SerialConsole())
            {
                console.StopReading();
                // One 100000-character line, so the write blocks once the stopped console no
                // longer drains the pseudo-terminal.
                Choose(Scs4000, UpdateFile(new string('x', 100000)));
                var pressed = window.Start("UpdateSerialConsoleButton");

                // 150 seconds leaves room for two 40 s write timeouts.
                Assert.StartsWith("Console not communicating.", window.CloseMessageBox(150));
                window.Finish(pressed);
                // The failed send leaves the label in its reset form.
                Assert.Equal("Progress ( 0 of 0)", window.Ui(() => window.Get<Label>("ProgressLabel").Text));
            }
        }

        [Fact]
        public void Job5_CancelStopsTheSendingBetweenLinesAndResetsTheProgress()
        {
            using (var console = new SerialConsole())
            {
                // A thousand lines keep the send going long enough to cancel it partway.
                Choose(Scs4400, UpdateFile(Enumerable.Range(1, 1000).Select(n => "data " + n).ToArray()));
                var pressed = window.Start("UpdateSerialConsoleButton");
                // Waiting for "data 3" makes sure the cancel lands while lines are being sent.
                UpdaterWindow.WaitFor(() => console.Received.Contains("data 3"));
                window.Press("cancelButton");
                window.Finish(pressed);

                string received = console.Received;
                Assert.DoesNotContain("data 1000", received);
                // A record that ends in CR LF shows the send stopped between lines, not inside
                // one.
                Assert.EndsWith("\r\n", received);
                Assert.Equal("Progress ( 0 of 0)", window.Ui(() => window.Get<Label>("ProgressLabel").Text));
                Assert.Equal("", window.Ui(() => window.Get<TextBox>("SendingFlowData").Text));
                Assert.True(window.Ui(() => window.Get<Button>("UpdateSerialConsoleButton").Visible));
            }
        }

        [Fact]
        public void Job6_MoreAndLessDetailsGrowAndShrinkTheWindow()
        {
            window.Press("details");
            // The More details button grows the window to 540, and Less details brings it back to
            // 268.
            Assert.Equal(540, window.Ui(() => window.Form.Height));
            Assert.True(window.Ui(() => window.Get<Button>("LessDetails").Visible && !window.Get<Button>("details").Visible));

            window.Press("LessDetails");
            Assert.Equal(268, window.Ui(() => window.Form.Height));
            Assert.True(window.Ui(() => window.Get<Button>("details").Visible && !window.Get<Button>("LessDetails").Visible));
        }
    }
}
