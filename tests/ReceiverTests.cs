/*
 * Exercises Receiver against a board simulated over a linked pair of pseudo terminals. It checks
 * the queue order, the Receive count, Clear, and draining while lines keep arriving. It also
 * checks ReadLine's direct read and its timeout, and that close closes the underlying port.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace IW7300Tool.Tests
{
    public class ReceiverTests
    {
        [Fact]
        public void Lines_are_queued_in_order_and_ReadLine_reads_one_directly()
        {
            string a = Path.GetTempFileName(), b = Path.GetTempFileName();
            // Only the temp paths are wanted, so the files are removed for socat to create its
            // links there.
            File.Delete(a);
            File.Delete(b);
            // Two ptys joined by socat: what is written to one is read from the other.
            Process socat = Process.Start("socat", "pty,raw,echo=0,link=" + a + " pty,raw,echo=0,link=" + b);
            try
            {
                // socat creates the links after it starts, so the test waits for both to appear.
                while (!File.Exists(a) || !File.Exists(b)) { Thread.Sleep(50); }
                SerialPort board = new SerialPort(b, 115200, Parity.None, 8, StopBits.One);
                board.Open();
                // Sent before the Receiver opens, so this line must not appear in its queue.
                board.Write("before\r\n");
                Thread.Sleep(300);
                Receiver r = new Receiver(a);
                int raised = 0;
                r.Receive += (s, e) => Interlocked.Increment(ref raised);
                board.Write("1,2\r\n3,4\r\n");
                for (int i = 0; i < 100 && raised < 2; i++) { Thread.Sleep(50); }
                // One Receive is raised per line.
                Assert.Equal(2, raised);
                Assert.Equal(2, r.Count);
                Assert.Equal("1,2", r.Dequeue());
                Assert.Equal("3,4", r.Dequeue());
                board.Write("7,8\r\n");
                for (int i = 0; i < 100 && raised < 3; i++) { Thread.Sleep(50); }
                // Clear drops the 7,8 line that has arrived.
                r.Clear();
                Assert.Equal(0, r.Count);

                // Lines that come in while the queue is being emptied are neither lost nor mixed up.
                Task.Run(() => { for (int i = 0; i < 10000; i++) { board.Write(i + "\n"); } });
                Stopwatch sw = Stopwatch.StartNew();
                int n = 0;
                while (n < 10000 && sw.ElapsedMilliseconds < 10000)
                {
                    if (r.Count > 0) { Assert.Equal((n++).ToString(), r.Dequeue()); }
                }
                Assert.Equal(10000, n);

                Task.Delay(300).ContinueWith(t => board.Write("5,6\r\n"));
                Assert.Equal("5,6", r.ReadLine(2000));
                Thread.Sleep(300);
                // A line returned by ReadLine is not also queued.
                Assert.Equal(0, r.Count);
                Assert.Throws<TimeoutException>(() => r.ReadLine(300));

                SerialPort port = r.sport;
                r.close();
                Assert.False(port.IsOpen);
                board.Close();
            }
            finally
            {
                // Killing socat in finally removes the pseudo terminals even when an assertion
                // fails.
                socat.Kill();
            }
        }
    }
}
