/* STAND-IN for one LEGO NXT brick, a device this machine lacks. It reads Bluetooth direct-command
 * telegrams on its standard input (a 2-byte little-endian length, then the body), writes one line
 * a telegram to standard error, and answers each body that starts 0x00 on its standard output with
 * 0x02, the opcode and status 0x00. A MessageRead (0x13) reply also carries the local inbox, size 1
 * and the message byte: 1 when the brick was started as hit, else 0 (what the robot senses is set
 * on the command line). Usage: NxtBrick.exe NAME [hit], for instance behind a pseudo-terminal:
 *     socat pty,link=COM12,raw,echo=0 EXEC:"mono NxtBrick.exe predator"
 */
using System;
using System.IO;
using System.Text;

namespace NxtBrick
{
    static class Program
    {
        private const byte MessageWrite = 0x09;
        private const byte MessageRead = 0x13;

        static void Main(string[] args)
        {
            string name = args.Length > 0 ? args[0] : "NXT";
            bool hit = args.Length > 1 && args[1] == "hit";
            Stream input = Console.OpenStandardInput();
            Stream output = Console.OpenStandardOutput();
            byte[] length;
            while ((length = ReadBytes(input, 2)) != null)
            {
                byte[] body = ReadBytes(input, length[0] + 0x100 * length[1]);
                if (body == null || body.Length < 2)
                    break;
                byte opcode = body[1];
                if (opcode == MessageWrite && body.Length > 4)
                {
                    string text = Encoding.ASCII.GetString(body, 4, Math.Min(body[3], body.Length - 4)).TrimEnd('\0');
                    Console.Error.WriteLine("{0}: MessageWrite \"{1}\" to inbox {2}", name, text, body[2]);
                }
                else
                    Console.Error.WriteLine("{0}: opcode 0x{1:X2}", name, opcode);
                if (body[0] != 0x00)
                    continue;

                byte[] reply = new byte[opcode == MessageRead ? 64 : 3];
                reply[0] = 0x02;
                reply[1] = opcode;
                if (opcode == MessageRead)
                {
                    reply[3] = body.Length > 3 ? body[3] : (byte)0;
                    reply[4] = 1;
                    reply[5] = (byte)(hit ? 1 : 0);
                }
                output.Write(new byte[] { (byte)reply.Length, 0 }, 0, 2);
                output.Write(reply, 0, reply.Length);
                output.Flush();
            }
        }

        // Null at the end of the input.
        private static byte[] ReadBytes(Stream input, int count)
        {
            byte[] bytes = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = input.Read(bytes, read, count - read);
                if (n <= 0)
                    return null;
                read += n;
            }
            return bytes;
        }
    }
}
