using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RobowiiL.Tests
{
    /// <summary>Starts the main window as Program does and drives it from the test's thread.</summary>
    static class Harness
    {
        /// <summary>Writes default.ges (empty when no models are given, so no message opens) and opens the window.</summary>
        public static RoboMain Start(params Model[] models)
        {
            if (models.Length == 0)
                File.WriteAllBytes("default.ges", new byte[0]);
            else
                new Serializer().SerializeObject("default.ges", new ObjectToSerialize { Models = models.ToList() });
            RoboMain form = new RoboMain();
            form.Show();
            Pump(() => false, 50);
            return form;
        }

        public static void Close(RoboMain form)
        {
            Environment.SetEnvironmentVariable("WIIMOTE_INPUT", null);
            Pump(() => false, 100);
            form.Dispose();
        }

        public static bool Pump(Func<bool> until, int timeoutMs = 5000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!until() && watch.ElapsedMilliseconds < timeoutMs)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            return until();
        }

        public static string Log(RoboMain form)
        {
            return form.getTextBox().Text;
        }

        public static T Get<T>(RoboMain form, string name) where T : Control
        {
            return (T)form.Controls[name];
        }

        public static void Click(RoboMain form, string button)
        {
            Get<Button>(form, button).PerformClick();
        }

        public static void Menu(RoboMain form, string menu, string item)
        {
            ToolStripMenuItem top = form.MainMenuStrip.Items.OfType<ToolStripMenuItem>().First(i => i.Text == menu);
            top.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == item).PerformClick();
        }

        /// <summary>A click on the check box itself, as the mouse gives it.</summary>
        public static void ClickCheckBox(RoboMain form, string name)
        {
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(Get<CheckBox>(form, name), new object[] { EventArgs.Empty });
        }

        /// <summary>Runs action, which opens a modal dialog, and answers that dialog once it shows.</summary>
        public static bool WithDialog(Action action, Func<Form, bool> answer)
        {
            bool answered = false;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                if (dialog != null && answer(dialog))
                {
                    answered = true;
                    timer.Stop();
                }
            };
            timer.Start();
            action();
            timer.Dispose();
            return answered;
        }

        /// <summary>Presses the dialog's button with this text; false while the dialog has none.</summary>
        public static bool Press(Form dialog, string text)
        {
            Button button = AllControls(dialog).OfType<Button>().FirstOrDefault(b => b.Text == text);
            if (button == null)
                return false;
            button.PerformClick();
            return true;
        }

        public static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control inner in AllControls(child))
                    yield return inner;
            }
        }

        /// <summary>Points the Wii remote stand-in at a report file holding these lines.</summary>
        public static void Reports(IEnumerable<string> lines)
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, lines);
            Environment.SetEnvironmentVariable("WIIMOTE_INPUT", path);
        }

        public static string Report(string buttons, double ax, double ay, double az, int gx, int gy, int gz, bool pitchFast = false, bool rollFast = false, bool yawFast = false)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4} {5} {6} {7} {8} {9}", buttons, ax, ay, az, gx, gy, gz,
                pitchFast ? 1 : 0, rollFast ? 1 : 0, yawFast ? 1 : 0);
        }

        /// <summary>A still remote, with these buttons held, at the gyro offsets 8000, 8100, 8200.</summary>
        public static string Still(string buttons)
        {
            return Report(buttons, 0, 0, 1, 8000, 8100, 8200);
        }

        /// <summary>Still reports that the controller takes for its gyro calibration.</summary>
        public static IEnumerable<string> Calibration()
        {
            return Enumerable.Repeat(Still("-"), 22);
        }

        /// <summary>
        /// A held, a still baseline, one report a sample of the wave, then A released. Takes 0, 1 and 2
        /// add their own small wobble, as repeated tries of one move do; -1 is the clean move.
        /// </summary>
        public static IEnumerable<string> Gesture(double wave, int take = -1)
        {
            yield return Still("A");
            for (int i = 0; i < 40; i++)
            {
                double s = Math.Sin(wave * i / 10.0);
                double wobble = take < 0 ? 0 : Math.Cos(i * 0.7 + take * 2.1);
                yield return Report("A", 1.5 * s + 0.05 * wobble, 1 - s, 1 + wave, 8000 + (int)Math.Round(400 * s + 25 * wobble), 8100, 8200, true);
            }
            yield return Still("-");
        }

        /// <summary>Connects the remote, plays the reports, waits for A's release and disconnects.</summary>
        public static void Play(RoboMain form, IEnumerable<string> reports)
        {
            int ends = Count(Log(form), "end recording");
            Reports(Calibration().Concat(reports));
            Click(form, "ConnectWii");
            Assert.True(Pump(() => Count(Log(form), "end recording") > ends), "no gesture recorded");
            Pump(() => false, 100);
            Click(form, "ConnectWii");
        }

        /// <summary>Trains three takes of Avanti, then three of Indietro.</summary>
        public static void TrainTwoMoves(RoboMain form)
        {
            foreach (string move in new[] { "Avanti", "Indietro" })
            {
                Get<ComboBox>(form, "ComboModel").Text = move;
                for (int take = 0; take < 3; take++)
                    Play(form, Gesture(move == "Avanti" ? 1 : 3, take));
            }
        }

        public static int Count(string text, string part)
        {
            return (text.Length - text.Replace(part, "").Length) / part.Length;
        }
    }

    /// <summary>A pseudo-terminal pair: the program opens Port, the test plays the brick on the other end.</summary>
    sealed class PtyPair : IDisposable
    {
        public readonly string Port;
        private readonly Process socat;
        private readonly SerialPort peer;

        public PtyPair(string name)
        {
            string folder = Path.Combine(Path.GetTempPath(), "robowiil-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Port = Path.Combine(folder, name);
            string peerName = Port + "-brick";
            socat = Process.Start(new ProcessStartInfo("socat", "pty,link=" + Port + ",raw,echo=0 pty,link=" + peerName + ",raw,echo=0") { UseShellExecute = false });
            Harness.Pump(() => File.Exists(Port) && File.Exists(peerName));
            peer = new SerialPort(peerName) { ReadTimeout = 3000 };
            peer.Open();
        }

        /// <summary>Waits, pumping the window's messages, for a whole telegram and returns its body.</summary>
        public byte[] Telegram()
        {
            Assert.True(Harness.Pump(() => peer.BytesToRead >= 2), "no telegram");
            int length = peer.ReadByte() + 0x100 * peer.ReadByte();
            Harness.Pump(() => peer.BytesToRead >= length);
            byte[] body = new byte[length];
            for (int i = 0; i < length; i++)
                body[i] = (byte)peer.ReadByte();
            return body;
        }

        public bool Quiet()
        {
            return !Harness.Pump(() => peer.BytesToRead > 0, 300);
        }

        /// <summary>Queues the brick's answer to a MessageRead: status 0, inbox 0, one byte of message.</summary>
        public void AnswerMessageRead(byte message)
        {
            byte[] reply = new byte[66];
            reply[0] = 64;
            reply[2] = 0x02;
            reply[3] = 0x13;
            reply[6] = 1;
            reply[7] = message;
            peer.Write(reply, 0, reply.Length);
        }

        public void Dispose()
        {
            peer.Close();
            socat.Kill();
            socat.WaitForExit();
        }
    }
}
