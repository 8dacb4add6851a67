/* STAND-IN for the WiimoteLib library and the Wii remote with its MotionPlus, a device this
 * machine lacks. It holds only the members that the program calls. The environment variable
 * WIIMOTE_INPUT names a text file or a named pipe with one report a line:
 *     BUTTONS AX AY AZ GX GY GZ PF RF YF
 * BUTTONS: the held buttons among A, B and D (Down), or - for none; AX AY AZ: accelerometer in g;
 * GX GY GZ: MotionPlus raw gyro values; PF RF YF: pitch, roll and yaw fast flags (0 or 1).
 * Numbers use a dot. Each line becomes one WiimoteChanged event, about every 10 ms.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Threading;

namespace WiimoteLib
{
    public enum ExtensionType { None, BalanceBoard }

    public enum InputReport { IRExtensionAccel }

    public enum IRSensitivity { Maximum }

    public class WiimoteException : Exception
    {
        public WiimoteException(string message) : base(message) { }
    }

    public class WiimoteNotFoundException : WiimoteException
    {
        public WiimoteNotFoundException(string message) : base(message) { }
    }

    public struct Axes
    {
        public float X, Y, Z;
    }

    public class ButtonState
    {
        public bool A, B, Down;
    }

    public class AccelState
    {
        public Axes Values;
    }

    public class MotionPlusState
    {
        public Axes RawValues;
        public bool PitchFast, RollFast, YawFast;
    }

    public class WiimoteState
    {
        public ExtensionType ExtensionType;
        public ButtonState ButtonState = new ButtonState();
        public AccelState AccelState = new AccelState();
        public MotionPlusState MotionPlusState = new MotionPlusState();
    }

    public class WiimoteChangedEventArgs : EventArgs
    {
        public WiimoteState WiimoteState;

        public WiimoteChangedEventArgs(WiimoteState state)
        {
            WiimoteState = state;
        }
    }

    public class WiimoteCollection : Collection<Wiimote>
    {
        public void FindAllWiimotes()
        {
            string input = Environment.GetEnvironmentVariable("WIIMOTE_INPUT");
            if (string.IsNullOrEmpty(input) || !File.Exists(input))
                throw new WiimoteNotFoundException("No Wii remote: WIIMOTE_INPUT names no report file or pipe");
            Add(new Wiimote(input));
        }
    }

    public class Wiimote
    {
        private readonly string input;
        private volatile bool connected;
        private Thread reports;
        private EventHandler<WiimoteChangedEventArgs> changed;

        public Wiimote(string input)
        {
            this.input = input;
            WiimoteState = new WiimoteState();
        }

        public WiimoteState WiimoteState { get; private set; }

        /// <summary>Reports start with the first handler attached after Connect.</summary>
        public event EventHandler<WiimoteChangedEventArgs> WiimoteChanged
        {
            add
            {
                changed += value;
                if (connected && reports == null)
                {
                    reports = new Thread(Play) { IsBackground = true };
                    reports.Start();
                }
            }
            remove { changed -= value; }
        }

        public void Connect()
        {
            connected = true;
        }

        public void Disconnect()
        {
            connected = false;
        }

        public void SetReportType(InputReport type, IRSensitivity sensitivity, bool continuous)
        {
        }

        public void SetLEDs(int leds)
        {
        }

        public void InitializeMotionPlus()
        {
        }

        private void Play()
        {
            // Unbuffered, so that each line of a pipe is handed on as soon as it is written.
            using (StreamReader reader = new StreamReader(new FileStream(input, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1)))
            {
                string line;
                while (connected && (line = reader.ReadLine()) != null)
                {
                    if (line.Trim().Length == 0)
                        continue;
                    WiimoteState = Parse(line);
                    if (connected && changed != null)
                        changed(this, new WiimoteChangedEventArgs(WiimoteState));
                    Thread.Sleep(10);
                }
            }
        }

        private static WiimoteState Parse(string line)
        {
            string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            WiimoteState state = new WiimoteState();
            state.ButtonState.A = f[0].Contains("A");
            state.ButtonState.B = f[0].Contains("B");
            state.ButtonState.Down = f[0].Contains("D");
            state.AccelState.Values = ParseAxes(f, 1);
            state.MotionPlusState.RawValues = ParseAxes(f, 4);
            state.MotionPlusState.PitchFast = f[7] == "1";
            state.MotionPlusState.RollFast = f[8] == "1";
            state.MotionPlusState.YawFast = f[9] == "1";
            return state;
        }

        private static Axes ParseAxes(string[] f, int first)
        {
            Axes axes;
            axes.X = float.Parse(f[first], CultureInfo.InvariantCulture);
            axes.Y = float.Parse(f[first + 1], CultureInfo.InvariantCulture);
            axes.Z = float.Parse(f[first + 2], CultureInfo.InvariantCulture);
            return axes;
        }
    }
}
