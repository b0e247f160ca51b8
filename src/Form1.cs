/*
 * Drives a serial measuring board from a window. Connect opens a Receiver on the chosen port, and
 * each Receive event posts a drain of its queue to the UI thread; Read instead takes one line
 * directly, with a timeout. Each line is parsed into ADCValues stamped with the stopwatch's
 * milliseconds and shown in the label. While a log is open, the line is also appended as a CSV
 * row, under a header written once per file. The grid edits the shared static calibration arrays,
 * which are loaded from and saved to the user's registry key.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;

namespace IW7300Tool
{
    /// <summary>
    /// The main window: the serial line, the newest sample, the CSV log and the calibration grid.
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// Non-null exactly while connected; the handlers test it to choose between connect and
        /// disconnect, and to stop draining.
        /// </summary>
        private Receiver receiver = null;
        /// <summary>
        /// Sample times are milliseconds since the later of the last Connect and the last log
        /// start.
        /// </summary>
        private Stopwatch stopwatch = new Stopwatch();
        /// <summary>
        /// Null while no log file is open.
        /// </summary>
        private StreamWriter log = null;
        /// <summary>
        /// Reset for each new file, so that the first parsed sample writes the header line before
        /// its row.
        /// </summary>
        private bool log_header_written = false;

        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // The calibration must be loaded before the rows are built from it.
            ADCValues.LoadReg(Application.UserAppDataRegistry);
            for (int i = 0; i < 3; i++)
            {
                // Row i holds sensor i's B, R0 and R1 in column order, so the row index equals the
                // array index.
                int row = calibrationGridView.Rows.Add(ADCValues.B[i], ADCValues.R0[i], ADCValues.R1[i]);
                calibrationGridView.Rows[row].HeaderCell.Value = "t" + (i + 1);
            }
            portComboBox.Items.AddRange(SerialPort.GetPortNames());
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closes any open log and the port, so that pending UI posts find receiver null and do
            // nothing.
            if (receiver != null) { disconnect(); }
        }

        private void calibrationGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Raised when the edited text is not a whole number (an empty cell too).
            MessageBox.Show("Enter a whole number.");
            // Discards the bad text so the cell keeps its previous value.
            calibrationGridView.CancelEdit();
        }

        private void calibrationGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // The columns B, R0 and R1 hold index 0, 1 and 2 (t1, t2, t3) in their rows.
            int[] values = new int[][] { ADCValues.B, ADCValues.R0, ADCValues.R1 }[e.ColumnIndex];
            // Convert.ToString accepts the cell value whether it holds an int or text, and the
            // result is then parsed.
            values[e.RowIndex] = int.Parse(Convert.ToString(calibrationGridView[e.ColumnIndex, e.RowIndex].Value));
            // Each accepted edit stores all three arrays at once.
            ADCValues.SaveReg(Application.UserAppDataRegistry);
        }

        private void connectButton_Click(object sender, EventArgs e)
        {
            if (receiver != null)
            {
                disconnect();
                return;
            }
            try
            {
                // A failed open leaves receiver null and the Read and Log buttons disabled.
                receiver = new Receiver(portComboBox.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            receiver.Receive += receiver_Receive;
            stopwatch.Restart();
            set_connected(true);
        }

        private void readButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Blocks the UI thread for up to 1000 ms, and only a timeout is caught.
                show_line(receiver.ReadLine(1000));
            }
            catch (TimeoutException ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void logButton_Click(object sender, EventArgs e)
        {
            if (log != null)
            {
                stop_log();
                return;
            }
            if (saveFileDialog.ShowDialog() != DialogResult.OK) { return; }
            // An existing file at that path is overwritten.
            log = new StreamWriter(saveFileDialog.FileName);
            log_header_written = false;
            // Lines queued before the start are dropped, and elapsed time counts from here.
            receiver.Clear();
            stopwatch.Restart();
            logButton.Text = "Stop log";
        }

        /// <summary>
        /// BeginInvoke posts the call without waiting, so the reader thread never blocks on the UI.
        /// </summary>
        private void receiver_Receive(object sender, EventArgs e)
        {
            // Raised on the reader thread.
            BeginInvoke(new MethodInvoker(take_lines));
        }

        private void take_lines()
        {
            // One posted call may empty several lines and leave later calls nothing to do; the
            // null test covers a post that runs after disconnect.
            while (receiver != null && receiver.Count > 0)
            {
                show_line(receiver.Dequeue());
            }
        }

        private void show_line(string line)
        {
            ADCValues values;
            try
            {
                // Lines that fail to parse are dropped and reach neither the label nor the log.
                values = new ADCValues(stopwatch.ElapsedMilliseconds, line);
            }
            catch (FormatException)
            {
                return;
            }
            catch (IndexOutOfRangeException)
            {
                // The first line after Connect can be the tail of one.
                return;
            }
            // The label shows only the newest sample.
            valuesLabel.Text = values.csv_headder() + Environment.NewLine + values.to_csv();
            if (log != null)
            {
                if (!log_header_written)
                {
                    log.WriteLine(values.csv_headder());
                    log_header_written = true;
                }
                log.WriteLine(values.to_csv());
            }
        }

        private void stop_log()
        {
            // Closing flushes the buffered rows to the file.
            log.Close();
            log = null;
            logButton.Text = "Start log";
        }

        private void disconnect()
        {
            if (log != null) { stop_log(); }
            // Unsubscribing before closing stops new posts, and setting receiver to null makes any
            // take_lines already posted return at once.
            receiver.Receive -= receiver_Receive;
            receiver.close();
            receiver = null;
            set_connected(false);
        }

        private void set_connected(bool connected)
        {
            connectButton.Text = connected ? "Disconnect" : "Connect";
            // Read and Log use receiver without a null check, so they are enabled only while
            // connected.
            readButton.Enabled = connected;
            logButton.Enabled = connected;
        }
    }
}
