using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace 意思表示.Tests
{
    // Listens to what the board plays: stubs/asoundrc sends ALSA's default output into a FIFO,
    // which is read here at the stand-in recordings' playing speed (8 kHz, 8-bit, mono), so that
    // a player that is stopped stops sending and one that is not keeps on.
    static class Speaker
    {
        const int BytesPerSecond = 8000;
        // Room enough for a whole run, so that listening makes no garbage and no collection
        // comes in the middle of a check.
        static readonly MemoryStream heard = new MemoryStream(1 << 20);

        static Speaker()
        {
            string here = AppDomain.CurrentDomain.BaseDirectory;
            string fifo = Path.Combine(Path.GetTempPath(), "speaker-" + Process.GetCurrentProcess().Id);
            File.Delete(fifo);
            Process.Start("mkfifo", fifo).WaitForExit();
            Environment.SetEnvironmentVariable("SPEAKER_FILE", fifo);
            Environment.SetEnvironmentVariable("ALSA_CONFIG_PATH",
                "/usr/share/alsa/alsa.conf:" + Path.Combine(here, "stubs", "asoundrc"));
            // Opened for reading and writing, so the open does not wait for a player and the
            // FIFO never ends. Its buffer is cut to one page, half a second of sound: players run
            // no further ahead, and ALSA's half-second writes stay whole, as a pipe keeps a write
            // of up to a page in one piece.
            FileStream stream = new FileStream(fifo, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            fcntl(stream.SafeFileHandle.DangerousGetHandle(), 1031 /* F_SETPIPE_SZ */, 4096);
            new Thread(() => Listen(stream)) { IsBackground = true }.Start();
        }

        [DllImport("libc")]
        static extern int fcntl(IntPtr fd, int cmd, int arg);

        static void Listen(Stream stream)
        {
            byte[] buffer = new byte[400];
            for (int n; (n = stream.Read(buffer, 0, buffer.Length)) > 0; )
            {
                lock (heard) heard.Write(buffer, 0, n);
                Thread.Sleep(n * 1000 / BytesPerSecond);
            }
        }

        public static long Mark()
        {
            lock (heard) return heard.Length;
        }

        // Whether the start of the wav file's samples comes after the mark within two seconds.
        // ALSA writes a player's samples a sixteenth of a second at a time, and another player's
        // may come between two of those writes, so the start looked for is shorter than one.
        public static bool Heard(string wav, long since)
        {
            byte[] start = File.ReadAllBytes(wav).Skip(44).Take(400).ToArray();
            for (int tries = 0; tries < 20; tries++, Thread.Sleep(100))
                lock (heard)
                {
                    byte[] got = heard.GetBuffer();
                    for (long i = since; i + start.Length <= heard.Length; i++)
                    {
                        int j = 0;
                        while (j < start.Length && got[i + j] == start[j]) j++;
                        if (j == start.Length) return true;
                    }
                }
            return false;
        }

        // ALSA's file plugin keeps the last half second a player sent and writes it when the
        // player is finalized, so stopped players are finalized here and not during a check.
        static void FinalizeStoppedPlayers()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        // Waits until nothing has come for half a second, so one test's sound does not run into
        // the next.
        public static void Quiet()
        {
            for (long mark = -1; Mark() != mark; Thread.Sleep(500))
            {
                FinalizeStoppedPlayers();
                mark = Mark();
            }
        }

        // Whether nothing more comes for a second, once what was already on its way has come.
        public static bool Silenced()
        {
            Thread.Sleep(500);
            FinalizeStoppedPlayers();
            Thread.Sleep(1000);
            long mark = Mark();
            Thread.Sleep(1000);
            return Mark() == mark;
        }
    }
}
