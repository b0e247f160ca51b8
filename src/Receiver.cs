/*
 * Reads newline-terminated text lines from a serial port on a background thread, puts each line
 * (CR and LF removed) in a locked queue, and raises Receive after each one. Callers can take
 * queued lines with Count and Dequeue, or call ReadLine to read one line directly. ReadLine sets
 * do_readline, which pauses the background loop, and waits for waiting_receiving_thread to confirm
 * the pause before touching the port. close stops the loop and then closes the port.
 */
using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Forms;

namespace IW7300Tool
{
    internal class Receiver
    {
        public SerialPort sport = null;
        private Thread receiving_thread = null;
        private bool receiving_thread_loop = false;
        private Queue<string> fifo = new Queue<string>();
        private Stopwatch sw = new Stopwatch();

        public event EventHandler Receive;
        private bool do_readline = false;
        private bool waiting_receiving_thread = false;

        public Receiver(string pname)
        {
            sport = new SerialPort(pname, 115200, Parity.None, 8, StopBits.One);
            if (sport == null) { throw new Exception("serial port can't create."); }

            sport.Open();
            if (sport.IsOpen == false) { throw new Exception("serial port can't open."); }

            // Discards any bytes already buffered when the port opened, so the first queued line
            // comes from fresh data.
            while (sport.BytesToRead > 0)
            {
                sport.ReadByte();
            }

            // A ReadLine that has started but sees no newline waits up to 10 seconds before timing
            // out.
            sport.ReadTimeout = 10000;
            sport.WriteTimeout = 10000;

            receiving_thread = new Thread(receiving_thread_func);
            receiving_thread.IsBackground = true;
            receiving_thread.Start();
        }
        public void close()
        {
            receiving_thread_loop = false;
            // Gives the loop time to see the cleared flag before the thread is aborted.
            Thread.Sleep(500);
            stop_thread(receiving_thread);
            receiving_thread = null;
            if (sport.IsOpen) { sport.Close(); }
            sport = null;
        }

        public int Count
        {
            get { lock (fifo) { return fifo.Count; } }
        }
        public string Dequeue()
        {
            lock (fifo) { return fifo.Dequeue(); }
        }
        public void Clear()
        {
            lock (fifo) { fifo.Clear(); }
        }

        private void stop_thread(Thread t)
        {
            if (t != null && t.IsAlive == true)
            {
                // Abort is repeated every 10 ms until the thread reports it has ended.
                while (t.IsAlive == true)
                {
                    t.Abort();
                    Thread.Sleep(10);
                }
            }
        }
        private void receiving_thread_func()
        {
            receiving_thread_loop = true;
            while (receiving_thread_loop == true)
            {
                // While ReadLine holds do_readline, the loop spins here and reports that it is
                // idle, so only one thread reads the port.
                while (do_readline)
                {
                    waiting_receiving_thread = true;
                    Thread.Yield();
                }
                waiting_receiving_thread = false;
                if (sport.BytesToRead >= 1)
                {
                    // A line that does not finish within ReadTimeout is skipped and the loop keeps
                    // going.
                    try
                    {
                        string line = sport.ReadLine().Replace("\r", "").Replace("\n", "");
                        lock (fifo) { fifo.Enqueue(line); }
                        // Handlers run on this background thread, not on the UI thread.
                        if (Receive != null)
                        {
                            Receive(this, new EventArgs());
                        }
                    }
                    catch (TimeoutException)
                    {
                    }
                }
            }
        }
        public string ReadLine(int timeout)
        {
            if (receiving_thread.IsAlive == false) { throw new Exception("Receiving thread is not aliveing."); }
            sw.Restart();
            long start = sw.ElapsedMilliseconds;
            // timeout is in milliseconds and covers both waits together. With 500, the call throws
            // once 500 ms have passed since it started, whichever wait is running.
            waiting_receiving_thread = false;
            do_readline = true;
            try
            {
                // Reading before the loop confirms the pause could let both threads read the same
                // line.
                while (waiting_receiving_thread == false)
                {
                    Thread.Yield();
                    Application.DoEvents();
                    if (sw.ElapsedMilliseconds - start > timeout)
                    {
                        throw new TimeoutException("Waiting for receiving thread.");
                    }
                }
                while (sport.BytesToRead == 0)
                {
                    Thread.Yield();
                    if (sw.ElapsedMilliseconds - start > timeout)
                    {
                        throw new TimeoutException("Waiting for data.");
                    }
                }
                return sport.ReadLine().Replace("\r", "").Replace("\n", "");
            }
            finally
            {
                // Clearing the flag in finally lets background reading resume even after a timeout
                // is thrown.
                do_readline = false;
            }
        }
    }
}
