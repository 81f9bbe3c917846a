using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace SerialConsoleUpdater.Tests
{
    /// <summary>
    /// The program's one Form1, shown and active on a UI thread of its own. The tests share it:
    /// each new Form1 adds one more handler to the static BackgroundWorker.
    /// </summary>
    public sealed class UpdaterWindow : IDisposable
    {
        public Form1 Form;
        private readonly Thread uiThread;

        public UpdaterWindow()
        {
            var shown = new ManualResetEvent(false);
            uiThread = new Thread(() =>
            {
                Form = new Form1();
                Form.Shown += (s, e) => shown.Set();
                Application.Run(Form);
            });
            uiThread.SetApartmentState(ApartmentState.STA);
            uiThread.Start();
            shown.WaitOne();
            WaitFor(() => Ui(() => { Form.Activate(); return System.Windows.Forms.Form.ActiveForm == Form; }));
        }

        public T Ui<T>(Func<T> read) => (T)Form.Invoke(read);

        public void Ui(Action act) => Form.Invoke(act);

        public T Get<T>(string name) where T : Control => Ui(() => (T)Form.Controls[name]);

        public void Pick(string comboName, int index) => Ui(() => Get<ComboBox>(comboName).SelectedIndex = index);

        public void Press(string buttonName) => Ui(() => Get<Button>(buttonName).PerformClick());

        /// <summary>Presses a button whose handler runs on, for one that waits on a dialog or a long send.</summary>
        public IAsyncResult Start(string buttonName) =>
            Form.BeginInvoke((Action)(() => Get<Button>(buttonName).PerformClick()));

        public void Finish(IAsyncResult pressed)
        {
            WaitFor(() => pressed.IsCompleted);
            Form.EndInvoke(pressed);
        }

        /// <summary>Waits for the open modal form of the given type, reads it and closes it.</summary>
        public string CloseDialog(Func<Form, bool> isDialog, Func<Form, string> read, Action<Form> close, int seconds = 30)
        {
            string text = null;
            WaitFor(() => Ui(() =>
            {
                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(isDialog);
                if (dialog == null) return false;
                text = read(dialog);
                close(dialog);
                return true;
            }), seconds);
            return text;
        }

        /// <summary>Reads and closes the message box that the pressed button shows.</summary>
        public string CloseMessageBox(int seconds = 30) => CloseDialog(
            f => f.GetType().Name == "MessageBoxForm",
            f => (string)f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(f),
            f => f.Controls.OfType<Button>().Single().PerformClick(),
            seconds);

        public static void WaitFor(Func<bool> done, int seconds = 30)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.Elapsed.TotalSeconds > seconds) throw new TimeoutException();
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            Ui(() => Form.Close());
            uiThread.Join();
        }
    }

    /// <summary>
    /// The serial console stand-in (stubs/console.sh) on COM3 in the working directory, where
    /// the program opens the port name, recording what it receives.
    /// </summary>
    public sealed class SerialConsole : IDisposable
    {
        public const string Port = "COM3";
        private readonly string record = Path.GetFullPath("console.txt");
        private readonly Process socat;

        public SerialConsole()
        {
            File.Delete(Port);
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/console.sh");
            socat = Process.Start(new ProcessStartInfo("sh", $"\"{script}\" {Port} \"{record}\"") { UseShellExecute = false });
            UpdaterWindow.WaitFor(() => File.Exists(Port));
        }

        public string Received
        {
            get
            {
                using (var reader = new StreamReader(new FileStream(record, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    return reader.ReadToEnd();
            }
        }

        /// <summary>The speed the program set on the port, which the pseudo-terminal keeps.</summary>
        public string Speed()
        {
            var stty = Process.Start(new ProcessStartInfo("stty", "-F " + Port) { UseShellExecute = false, RedirectStandardOutput = true });
            string settings = stty.StandardOutput.ReadToEnd();
            stty.WaitForExit();
            return settings.Split(';')[0];
        }

        /// <summary>The console stops taking data, so writes to the port block until they time out.</summary>
        public void StopReading() => Process.Start("kill", "-STOP " + socat.Id).WaitForExit();

        /// <summary>Pulls the cable: the port's far end goes away.</summary>
        public void Dispose()
        {
            if (!socat.HasExited) socat.Kill();
            socat.WaitForExit();
            File.Delete(Port);
        }
    }

    /// <summary>Runs a class's tests in the order of their names: Form1's settings are static.</summary>
    public class ByName : ITestCaseOrderer
    {
        public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase
            => testCases.OrderBy(test => test.TestMethod.Method.Name);
    }
}
