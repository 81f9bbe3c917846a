/*
 * Sends an update text file to a serial console, line by line, over a chosen COM port. The console
 * type picked in the first combo box sets the baud rate, and the update button opens the port with
 * RTS handshake and sends a header line and a second line before streaming the rest of the file
 * with a short pause after each line. When the file's first line begins with "SCS" it is sent as
 * the header and supplies the line count; otherwise the code counts the lines and generates a
 * header and a line of zeros. The first two writes run on a background worker while the UI thread
 * polls a shared flag and pumps messages, so a cancel click can set a static flag that the sending
 * loop checks before each line.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.IO.Ports;
using System.IO;

namespace SerialConsoleUpdater
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Set by the cancel button and read by the sending code between lines; it is reset at the
        /// start of each update and also set when a direct write fails.
        /// </summary>
        private static bool cancelUpdate = false;
        /// <summary>
        /// Written by the worker thread and polled by the UI thread's wait loops; the UI thread
        /// clears it before each worker start.
        /// </summary>
        private static bool threadFinished = false;
        /// <summary>
        /// Zero means no console type has been chosen yet, and the update button refuses to start
        /// in that case.
        /// </summary>
        private static int baudRate = 0;
        /// <summary>
        /// Chooses which form height an update restores: 540 with the sending log shown, 268
        /// without.
        /// </summary>
        private static bool showDetails = false;
        /// <summary>
        /// One static port object, reconfigured from the form's selections at the start of each
        /// update.
        /// </summary>
        private static SerialPort serialPort1 = new SerialPort();
        /// <summary>
        /// The write timeout in milliseconds. Divided by 10 it gives 4000, the number of 10 ms
        /// ticks in that timeout, which the cancel display uses as the bar maximum.
        /// </summary>
        private static int writeTimeout = 40000;
        /// <summary>
        /// Single shared worker; its DoWork handler is attached once in the constructor.
        /// </summary>
        private static System.ComponentModel.BackgroundWorker _bw = new System.ComponentModel.BackgroundWorker();

        public Form1()
        {
            InitializeComponent();
            consoleTypeComboBox.Items.Add(Scs4000);
            consoleTypeComboBox.Items.Add(Scs4070);
            consoleTypeComboBox.Items.Add(Scs4400);
            consoleTypeComboBox.Items.Add(Scs4600);
            consoleTypeComboBox.Items.Add(Scs5000);

            // A fixed list of port names; nothing here checks whether these ports exist until Open
            // is called.
            PortCB.Items.Add("COM1");
            PortCB.Items.Add("COM2");
            PortCB.Items.Add("COM3");
            PortCB.Items.Add("COM4");
            PortCB.Items.Add("COM5");
            PortCB.Items.Add("COM6");
            PortCB.Items.Add("COM7");
            PortCB.Items.Add("COM8");
            PortCB.Items.Add("COM9");
            PortCB.Items.Add("COM10");
            PortCB.Items.Add("COM11");
            PortCB.Items.Add("COM12");
            PortCB.Items.Add("COM13");
            PortCB.Items.Add("COM14");
            PortCB.Items.Add("COM15");
            PortCB.Items.Add("COM16");
            _bw.DoWork += new System.ComponentModel.DoWorkEventHandler(bw_DoWork);
        }

        /// <summary>
        /// Runs one serial write off the UI thread so the wait loops can keep pumping messages and
        /// see a cancel while the write blocks under RTS handshake. threadFinished is set on
        /// success and on failure alike, so a failed write still ends the waiting loop. The loops
        /// also wait while the worker is busy: it stays busy until its completion has been handled
        /// on the UI thread, after the flag is set, and a worker started before that throws.
        /// </summary>
        private static void bw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                // Blocks until the string is handed to the driver or the 40000 ms write timeout
                // expires, which can happen while the console holds off RTS flow.
                serialPort1.Write(e.Argument.ToString());
                threadFinished = true;
            }
            catch
            {
                threadFinished = true;
            }
        }

        private void openFileDialog1_FileOk(object sender, CancelEventArgs e)
        {

        }

        private void searchButton_Click(object sender, EventArgs e)
        {
            // This local dialog shadows the designer field of the same name, so the designer's
            // dialog settings do not apply here.
            OpenFileDialog openFileDialog1 = new OpenFileDialog();

            openFileDialog1.FileName = "Update File";
            openFileDialog1.DefaultExt = ".txt";
            // The text filter comes first, so .txt files are shown by default.
            openFileDialog1.Filter = "Update Files (.txt)|*.txt|Hex Files (.hex)|*.hex";

            // Show open file dialog box
            DialogResult result = openFileDialog1.ShowDialog();

            // Process open file dialog box results
            if (result == DialogResult.OK)
            {
                UpdateFileTextBox.Text = openFileDialog1.FileName;
            }

        }

        private void UpdateSerialConsoleButton_Click(object sender, EventArgs e)
        {
            //SCS 4400 mode
            //SCS4400PXF

            if (baudRate == 0)
            {
                MessageBox.Show("A console type must be selected. Please select a console type and try again.");
                return;
            }
            if (PortCB.SelectedItem == null)
            {
                MessageBox.Show("A port must be selected. Please select a port and try again.");
                return;
            }
            
            // Cleared before the checks below, so a cancel left over from a previous run cannot
            // stop this one.
            cancelUpdate = false;
            string s;
            string fileLine;
            string sendMsg;
            int numLines;
            int CurrentLine;

            // If the path does not name an existing file, the code skips straight to restoring the
            // buttons and sends nothing.
            if (File.Exists(UpdateFileTextBox.Text))
            {
                UpdateSerialConsoleButton.Hide();
                progressBar.Show();
                ProgressLabel.Show();
                cancelButton.Show();
                SendingFlowData.Text = "";
                if (showDetails)
                {
                    Form1.ActiveForm.Height = 540;
                }
                else
                {
                    Form1.ActiveForm.Height = 268;
                }

                // With Minimum 1 and Step 1, each PerformStep moves the bar by one line. The
                // header step lands on 2, so a full run ends with the bar at its maximum.
                progressBar.Minimum = 1;
                progressBar.Value = 1;
                progressBar.Step = 1;

                serialPort1.PortName = PortCB.SelectedItem.ToString();
                serialPort1.BaudRate = baudRate;
                serialPort1.DataBits = 8;
                serialPort1.Parity = Parity.None;
                serialPort1.StopBits = StopBits.Two;
                serialPort1.Handshake = Handshake.RequestToSend;
                serialPort1.RtsEnable = true;
                serialPort1.WriteTimeout = writeTimeout;
                try
                {
                    // Open throws if the port is missing or already held, so the catch returns
                    // before anything is written.
                    serialPort1.Open();
                }
                catch (Exception)
                {
                    // The port does not exist or is in use.
                    MessageBox.Show("Console not communicating. Check settings and try again.");
                    cancelButton.Hide();
                    UpdateSerialConsoleButton.Show();
                    return;
                }
                serialPort1.DtrEnable = true;
                Application.DoEvents();

                System.Threading.Thread.Sleep(1000);
                //waiting here to let the console set itself to flow mode.

                numLines = 0;
                var myFile = File.OpenText(UpdateFileTextBox.Text);
                fileLine = "";
                sendMsg = "";
                int wait;

                fileLine = myFile.ReadLine();
                // An empty file gives null and takes the generated-header path, with a total of 3.
                if (fileLine != null && fileLine.StartsWith("SCS"))
                {
                    // The header carries the line count between an 8-character prefix and a
                    // 1-character suffix. For example, "SCS4400P120F" gives "120F", then "120",
                    // then 120. A header shorter than 8 characters, or one whose middle is not a
                    // number, throws here.
                    s = fileLine.Substring(8);
                    s = s.Remove(s.Length - 1);
                    numLines = Convert.ToInt32(s);

                    progressBar.Maximum = numLines;
                    Application.DoEvents();
                    threadFinished = false;

                    sendMsg = string.Format("{0}\r\n", fileLine);
                    progressBar.PerformStep();
                    s = string.Format("Progress: ( {0} of {1} )", 1, numLines);
                    ProgressLabel.Text = s;
                    ProgressLabel.Update();
                    SendingFlowData.AppendText(sendMsg);
                    Application.DoEvents();

                    _bw.RunWorkerAsync(sendMsg);   // sends firstline of a console file --------->  "SCS4400PXF"
                    wait = 0;
                    // The loop keeps waiting, and does not break out, on cancel, because the
                    // blocked write must finish or time out first. Meanwhile the bar shows the 10
                    // ms ticks waited against 4000, the ticks in the 40000 ms timeout.
                    while (!threadFinished || _bw.IsBusy)
                    {
                        wait++;
                        if (cancelUpdate)
                        {
                            progressBar.Maximum = writeTimeout / 10;
                            progressBar.Value = wait;
                            progressBar.PerformStep();
                            progressBar.Update();
                            ProgressLabel.Text = "Canceling Update! Please Wait!";
                        }
                        System.Threading.Thread.Sleep(10);
                        Application.DoEvents();
                    }

                    // Must be cleared before the next RunWorkerAsync, or the next wait loop would
                    // exit at once on the old value.
                    threadFinished = false;
                    // After a cancel the second line is skipped, and the sending loop below also
                    // sends nothing.
                    if (!cancelUpdate)
                    {
                        //send the length
                        fileLine = myFile.ReadLine();

                        sendMsg = string.Format("{0}\r\n", fileLine);
                        _bw.RunWorkerAsync(sendMsg);
                        s = string.Format("Progress: ( {0} of {1} )", 2, numLines);
                        ProgressLabel.Text = s;
                        ProgressLabel.Update();
                        progressBar.PerformStep();
                        SendingFlowData.AppendText(sendMsg);
                        Application.DoEvents();

                        wait = 0;
                        while (!threadFinished || _bw.IsBusy)
                        {
                            wait++;
                            if (cancelUpdate)
                            {
                                progressBar.Maximum = writeTimeout / 10;
                                progressBar.Value = wait;
                                progressBar.PerformStep();
                                progressBar.Update();
                                ProgressLabel.Text = "Canceling Update! Please Wait!";
                            }
                            System.Threading.Thread.Sleep(10);
                            Application.DoEvents();
                        }
                    }
                }
                else
                {
                    // Starts at 3 so the total counts the generated header, the line of zeros and
                    // the line already read along with every other line of the file.
                    numLines = 3;

                    // getting total number of lines
                    while ((fileLine = myFile.ReadLine()) != null)
                    {
                        numLines++;
                    }
                    myFile.Close();
                    // The file is reopened so the sending loop starts from its first line; that
                    // line was not sent as a header on this path.
                    myFile = File.OpenText(UpdateFileTextBox.Text);

                    progressBar.Maximum = numLines;
                    threadFinished = false;

                    //send the first line
                    string fL = "SCS4400P" + numLines + "F" + "\r\n";
                    _bw.RunWorkerAsync(fL);
                    SendingFlowData.AppendText(fL);
                    s = string.Format("Progress: ( {0} of {1} )", 1, numLines);
                    ProgressLabel.Text = s;
                    ProgressLabel.Update();
                    progressBar.PerformStep();
        
                    Application.DoEvents();
                    wait = 0;
                    while (!threadFinished || _bw.IsBusy)
                    {
                        wait++;
                        if (cancelUpdate)
                        {
                            progressBar.Maximum = writeTimeout / 10;
                            progressBar.Value = wait;
                            progressBar.PerformStep();
                            progressBar.Update();
                            ProgressLabel.Text = "Canceling Update! Please Wait!";
                        }
                        System.Threading.Thread.Sleep(10);
                        Application.DoEvents();
                    }


                    threadFinished = false;
                    if (!cancelUpdate)
                    {
                        //send the length
                        fL = "00000000000000000000000000000000000000000000000000000000000000000000000000000000000000" + '\r' + '\n';
                        _bw.RunWorkerAsync(fL);
                        SendingFlowData.AppendText(fL);
                        progressBar.PerformStep();
                        s = string.Format("Progress: ( {0} of {1} )", 2, numLines);
                        ProgressLabel.Text = s;
                        ProgressLabel.Update();
                        Application.DoEvents();
                        wait = 0;
                        while (!threadFinished || _bw.IsBusy)
                        {
                            wait++;
                            if (cancelUpdate)
                            {
                                progressBar.Maximum = writeTimeout / 10;
                                progressBar.Value = wait;
                                progressBar.PerformStep();
                                progressBar.Update();
                                ProgressLabel.Text = "Canceling Update! Please Wait!";
                            }
                            System.Threading.Thread.Sleep(10);
                            Application.DoEvents();
                        }
                    } // end of length
                }

                CurrentLine = 2;

                // The cancel flag is tested before each read, so a cancel stops the update after
                // the current line and leaves the rest of the file unsent.
                while (((fileLine = myFile.ReadLine()) != null) && (!cancelUpdate))
                {
                    CurrentLine++;

                    sendMsg = string.Format("{0}\r\n", fileLine);
                    SendingFlowData.AppendText(sendMsg);


                    try
                    {
                        // Written directly on the UI thread rather than through the worker, so a
                        // held-off write freezes the form until it completes or the timeout
                        // expires.
                        serialPort1.Write(sendMsg);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Console not communicating. Check settings and try again.");
                        // Marking the run as cancelled makes the code below show a partial bar and
                        // clear the log, just as a user cancel does.
                        cancelUpdate = true;
                        break;
                    }
                    progressBar.PerformStep();
                    s = string.Format("Progress: ( {0} of {1} )", CurrentLine, numLines);
                    ProgressLabel.Text = s;
                    ProgressLabel.Update();

                    // The threshold sits just under 57600, so consoles set to 57600 get 10 ms
                    // between lines and those at 9600 get 20 ms.
                    if (serialPort1.BaudRate >= 57500) //if the serial console baud rate is 57600 or faster
                    {
                        System.Threading.Thread.Sleep(10);
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(20);
                    }
                    Application.DoEvents();
                }
                myFile.Close();
                // Any queued output or input is dropped before the port is closed, so the next run
                // starts with empty buffers.
                serialPort1.DiscardOutBuffer();
                serialPort1.DiscardInBuffer();

                serialPort1.Dispose();
                serialPort1.Close();


            }
            cancelButton.Hide();
            UpdateSerialConsoleButton.Show();
            if (cancelUpdate)
            {
                // Math.Max keeps the value at or above Minimum when Maximum is small; the bar is
                // left short of full to show the update did not finish.
                progressBar.Value = Math.Max(progressBar.Minimum, progressBar.Maximum - 1); //make the progress bar guage have a fuller end, but not full (still want physical evidence of partial completion)
                progressBar.PerformStep();
                ProgressLabel.Text = "Progress ( 0 of 0)";
                SendingFlowData.Text = "";
            }

        }

        /// <summary>
        /// Only raises the flag; the running update sees it because its loops call
        /// Application.DoEvents, which lets this click be handled.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            cancelUpdate = true;
        }


        /// <summary>
        /// Together with LessDetails_Click this toggles the form between 540 and 268 pixels tall,
        /// and the flag lets the next update restore the same size.
        /// </summary>
        private void details_Click(object sender, EventArgs e)
        {
            Form1.ActiveForm.Height = 540;
            LessDetails.Show();
            details.Hide();
            showDetails = true;
        }

        private void LessDetails_Click(object sender, EventArgs e)
        {
            Form1.ActiveForm.Height = 268;
            LessDetails.Hide();
            details.Show();
            showDetails = false;
        }

        private void consoleTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Matches the selected item against the console name strings: the 4000, 4070 and 5000
            // models get 57600 baud and the 4400 and 4600 models get 9600.
            if (consoleTypeComboBox.SelectedItem.Equals(Scs4000))
            {
                baudRate = 57600;
            }
            else if (consoleTypeComboBox.SelectedItem.Equals(Scs4070))
            {
                baudRate = 57600;
            }
            else if (consoleTypeComboBox.SelectedItem.Equals(Scs4400))
            {
                baudRate = 9600;
            }
            else if (consoleTypeComboBox.SelectedItem.Equals(Scs4600))
            {
                baudRate = 9600;
            }
            else if (consoleTypeComboBox.SelectedItem.Equals(Scs5000))
            {
                baudRate = 57600;
            }
        }
    }
}
