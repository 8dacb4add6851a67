/*
 * Turns named commands into byte frames sent over two serial ports and logs what it sends and
 * receives through RoboMain. Motion frames go to bconnPredatore, sendLevel writes to bconnPreda,
 * and the win test queries both. Each frame follows a two-byte length whose high byte is zero, and
 * a reply is read only when the frame's first byte is zero. After an attack the code waits one
 * second and, if both ports reply 1, registers a hit through RoboMain.
 */
using System;
using System.Collections.Generic;
using WiimoteLib;
using System.IO.Ports;

namespace RobowiiL
{
    public class nxtCommand
    {
        private SerialPort bconnPredatore;
        private SerialPort bconnPreda;
        private RoboMain roboM;
        /// <summary>
        /// Every command passed to AddCmd is appended here; calling ParseCmd directly records
        /// nothing.
        /// </summary>
        private List<command> CmdList = new List<command>();

        public nxtCommand(SerialPort bconnPredatore, SerialPort bconnPreda, RoboMain roboM)
        {
            this.bconnPredatore = bconnPredatore;
            this.bconnPreda = bconnPreda;
            this.roboM = roboM;
        }
           
        /// <summary>
        /// Matches the name exactly and case-sensitively; any other name sends nothing. Each case
        /// sends one frame, and Shake also runs the win test after a one-second wait.
        /// </summary>
        public void ParseCmd(command cmd)
        {
            switch (cmd.GetName())
            {
                case "Avanti":
                    forward();
                    break;
                case "Indietro":
                    backward();
                    break;
                case "Sinistra":
                    turnLeft();
                    break;
                case "Destra":
                    turnRight();
                    break;
                case "Shake":
                    attack();
                    break;
                case "Cerchio":
                    turn180();
                    break;
                case "Quadrato":
                    turnRight();
                    break;
                case "BreakAll":
                    breakbtnCmd();
                    break;
            }
        }

        public void AddCmd(command Pcmd)
        {
            CmdList.Add(Pcmd);
            ParseCmd(Pcmd);
        }

        /// <summary>
        /// Returns true only when both ports reply 1 and RoboMain is no longer Alive after Hit;
        /// then the timer stops and the win message is shown. If either reply differs, Hit is not
        /// called, and a reply of 0 also covers a read timeout.
        /// </summary>
        private bool TestWin()
        {
            int reply = NXTSendCommandTestWin(bconnPredatore);
            int reply2 = NXTSendCommandTestWin(bconnPreda);
            if (reply == 1 && reply2 == 1)
            {
                int n = roboM.Hit();
                if (roboM.Alive())
                {
                    roboM.externwriteOnLog("Devi colpirlo ancora " + n + " volta per vincere!\n");
                    return false;
                }
                else
                {
                    roboM.TimerStop();
                    roboM.ExternWinMessage();
                    return true;
                }


            }
            else
                return false;
        }

        /// <summary>
        /// Sends one fixed frame on the given port and returns the reply byte at position 5, or -1
        /// when the reply is shorter than six bytes, or 0 when the length bytes time out. Timeouts
        /// on other reply bytes are ignored so the rest can still be logged.
        /// </summary>
        private int NXTSendCommandTestWin(SerialPort bConn)
        {
            byte[] length = new byte[2];
            string opcode = "";
            byte[] Command = new byte[] { 0x00, 0x13, 0x0a, 0x00, 0x01 };
            length[0] = (byte)Command.Length;

            opcode += "TX:";
            for (int i = 0; i < Command.Length; i++)
                opcode += Command[i].ToString("X2") + " ";

            opcode += "\n";
            roboM.externwriteOnLog(opcode);

            bConn.Write(length, 0, length.Length);
            bConn.Write(Command, 0, Command.Length);

            int reply_length = 0;
            opcode = "";
            try
            {
                // Reply length arrives low byte first: bytes 0x04, 0x01 give 4 + 256 = 260.
                reply_length = bConn.ReadByte() + (0x100 * bConn.ReadByte());
            }
            catch (TimeoutException)
            {
                roboM.externwriteOnLog("Impossibile comunicare con l'NXT");
                return 0;
            }
            opcode += "RX:";
            int Rx_random = -1;
            for (int i = 0; i < reply_length; i++)
            {
                if (i == 5)
                {
                    Rx_random = bConn.ReadByte();
                    opcode += Rx_random.ToString("X2") + " ";
                }
                else
                {
                    try
                    { opcode += bConn.ReadByte().ToString("X2") + " "; }
                    catch (TimeoutException) { }
                }
            }
            opcode += "\n";
            roboM.externwriteOnLog(opcode);
            return Rx_random;

        }

        /// <summary>
        /// Writes the length prefix, then the frame, logging the frame in hex after TX:. The length
        /// sits in one byte, so frames must stay under 256 bytes.
        /// </summary>
        private void NXTSendCommandAndGetReply(byte[] Command)
        {
            byte[] length = new byte[2];
            string opcode = "";
            length[0] = (byte)Command.Length;

            opcode += "TX:";
            for (int i = 0; i < Command.Length; i++)
                opcode += Command[i].ToString("X2") + " ";

            opcode += "\n";
            roboM.externwriteOnLog(opcode);

            bconnPredatore.Write(length, 0, length.Length);
            bconnPredatore.Write(Command, 0, Command.Length);

            // Frames with a nonzero first byte return right after writing. ReadByte blocks until
            // data or the port's read timeout, and a TimeoutException here reaches the caller.
            if (Command[0] == 0x00)
            {
                opcode = "";
                int reply_length = bconnPredatore.ReadByte() + (0x100 * bconnPredatore.ReadByte());

                opcode += "RX:";
                for (int i = 0; i < reply_length; i++)
                {
                    opcode += bconnPredatore.ReadByte().ToString("X2") + " ";
                }

                opcode += "\n";
                roboM.externwriteOnLog(opcode);
            }
        }

        /// <summary>
        /// Same exchange on a caller-chosen port; sendLevel uses it for bconnPreda.
        /// </summary>
        private void NXTSendCommandAndGetReply(SerialPort bconn,byte[] Command)
        {
            byte[] length = new byte[2];
            string opcode = "";
            length[0] = (byte)Command.Length;

            opcode += "TX:";
            for (int i = 0; i < Command.Length; i++)
                opcode += Command[i].ToString("X2") + " ";

            opcode += "\n";
            roboM.externwriteOnLog(opcode);

            bconn.Write(length, 0, length.Length);
            bconn.Write(Command, 0, Command.Length);

            if (Command[0] == 0x00)
            {
                opcode = "";
                int reply_length = bconn.ReadByte() + (0x100 * bconnPredatore.ReadByte());

                opcode += "RX:";
                for (int i = 0; i < reply_length; i++)
                {
                    opcode += bconn.ReadByte().ToString("X2") + " ";
                }

                opcode += "\n";
                roboM.externwriteOnLog(opcode);
            }
        }

        /// <summary>
        /// The signature fits an event handler; sender and arguments are ignored. This frame starts
        /// with zero, so its reply is read and logged.
        /// </summary>
        public void SoundCmd(object sender, EventArgs e)
        {
            byte[] Command = new byte[] { 0x00, 0x03, 0x07, 0xDA, 0xF0, 0x00 };
            NXTSendCommandAndGetReply(Command);
        }

        public void MotorACmd()
        {
            byte[] Command = new byte[] { 0x00, 0x04, 0x00, 0x64, 0x01, 0x00, 0x10, 0x20, 0x00, 0x00, 0x00, 0x00 };
            NXTSendCommandAndGetReply(Command);
        }

        /// <summary>
        /// The motion frames below share one ten-byte layout and differ only at position 5; their
        /// first byte is nonzero, so no reply is read.
        /// </summary>
        public void breakbtnCmd()
        {
            byte[] Command = new byte[] { 0x80, 0x09, 0x01, 0x03, 0x30, 0x39, 0x00, 0x00, 0x00, 0x00 };
            NXTSendCommandAndGetReply(Command);
        }

        public void turnAround()
        {
            byte[] Command = new byte[] { 0x80, 0x09, 0x01, 0x03, 0x30, 0x35, 0x00, 0x00, 0x00, 0x00 };
            NXTSendCommandAndGetReply(Command);
        }

        public void turnLeft()
        {
            byte[] Command = new byte[] { 0x80, 0x09, 0x01, 0x03, 0x30, 0x34, 0x00, 0x00, 0x00, 0x00 };
            NXTSendCommandAndGetReply(Command);
        }

        public void attack()
        {
            byte[] Command = new byte[] { 0x80, 0x09, 0x01, 0x03, 0x30, 0x37, 0x00, 0x00, 0x00, 0x00 };
            NXTSendCommandAndGetReply(Command);
            // Waits one second after the frame before the win test; TestWin's result is not used
            // here.
            System.Threading.Thread.Sleep(1000);
            TestWin();
        }

        public void resetRotate()
        {
            byte[] Command = new byte[] { 0x80, 0x09, 0x01, 0x03, 0x30, 0x36, 0x00, 0x00, 0x00, 0x00 };
            NXTSendCommandAndGetReply(Command);
        }

        public void turn180()
        {
            byte[] Command = new byte[] { 0x80, 0x09, 0x01, 0x03, 0x30, 0x38, 0x00, 0x00, 0x00, 0x00 };
            NXTSendCommandAndGetReply(Command);
        }

        public void turnRight()
        {
            byte[] Command = new byte[] { 0x80, 0x09, 0x01, 0x03, 0x30, 0x33, 0x00, 0x00, 0x00, 0x00 };
            NXTSendCommandAndGetReply(Command);
        }

        public void forward()
        {
            byte[] Command = new byte[] { 0x80, 0x09, 0x01, 0x03, 0x30, 0x31, 0x00, 0x00, 0x00, 0x00 };
            NXTSendCommandAndGetReply(Command);
        }

        public void backward()
        {
            byte[] Command = new byte[] { 0x80, 0x09, 0x01, 0x03, 0x30, 0x32, 0x00, 0x00, 0x00, 0x00 };
            NXTSendCommandAndGetReply(Command);
        }

        public void sendLevel(int level)
        {
            // Position 5 carries level + 48, so level 3 sends 51; the frame goes to bconnPreda
            // only.
            byte lev = (byte)(level + 48);
            byte[] Command = new byte[] { 0x80, 0x09, 0x01, 0x03, 0x30, lev, 0x00, 0x00, 0x00, 0x00 };
            NXTSendCommandAndGetReply(bconnPreda,Command);

        }

    }
}
