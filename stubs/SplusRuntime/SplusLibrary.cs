// Stand-in for the control system's SIMPL+ runtime: the SIMPL+ library functions the module calls.
// Text positions count from 1, and 0 means not found.
using System;
using System.Linq;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;

namespace Crestron.Logos.SplusLibrary
{
    public static class Functions
    {
        public static bool TestForTrue(int value) => value != 0;
        public static bool TestForTrue(bool value) => value;
        public static int BoolToInt(bool value) => value ? 1 : 0;
        public static int ToInteger(int value) => value;
        public static int Length(CrestronString text) => text.ToString().Length;

        public static int Find(CrestronString needle, CrestronString text, int start = 1)
        {
            string s = text.ToString();
            start = Math.Max(start, 1);
            return start > s.Length + 1 ? 0 : s.IndexOf(needle.ToString(), start - 1, StringComparison.Ordinal) + 1;
        }

        // Cuts the text up to and including the needle and returns the cut part; cuts nothing when the needle is absent.
        public static CrestronString Remove(CrestronString needle, CrestronString text)
        {
            int pos = Find(needle, text);
            if (pos == 0)
                return "";
            int end = pos - 1 + needle.ToString().Length;
            string s = text.ToString();
            text.UpdateValue(s.Substring(end));
            return s.Substring(0, end);
        }

        // Takes the first character off the text and returns its code.
        public static int GetC(CrestronString text)
        {
            string s = text.ToString();
            if (s.Length == 0)
                return 0;
            text.UpdateValue(s.Substring(1));
            return s[0];
        }

        public static CrestronString Left(CrestronString text, int length) => Mid(text, 1, length);
        public static CrestronString Right(CrestronString text, int length) => Mid(text, Length(text) - length + 1, length);

        public static CrestronString Mid(CrestronString text, int start, int length)
        {
            string s = text.ToString();
            start = Math.Max(start, 1);
            if (length <= 0 || start > s.Length)
                return "";
            return s.Substring(start - 1, Math.Min(length, s.Length - start + 1));
        }

        public static int Atoi(CrestronString text)
        {
            string digits = new string(text.ToString().SkipWhile(c => !char.IsDigit(c)).TakeWhile(char.IsDigit).ToArray());
            return digits.Length == 0 ? 0 : int.Parse(digits);
        }

        public static CrestronString ItoA(int value) => value.ToString();
        public static CrestronString Chr(int code) => ((char)code).ToString();
        public static void ClearBuffer(CrestronString text) => text.UpdateValue("");
        public static int GetLastModifiedArrayIndex(SignalEventArgs args) => args.ArrayIndex;

        // Connects in the background; the client reports each status change through its events. Returns 0.
        public static int SocketConnectClient(SplusTcpClient client, CrestronString address, ushort port, ushort reconnect)
        {
            client.Connect(address.ToString(), port, reconnect != 0);
            return 0;
        }

        // Returns 0 once sent, a negative number when it can't send.
        public static int SocketSend(SplusTcpClient client, CrestronString data) => client.Send(data.ToString());
    }
}
