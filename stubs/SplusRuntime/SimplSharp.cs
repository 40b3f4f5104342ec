// Stand-in for the control system's SIMPL+ runtime: its threading primitives and strings, thin over .NET.
using System;
using System.Threading;

namespace Crestron.SimplSharp
{
    /// <summary>
    /// Empty in this stub, while the runtime's CCriticalSection offers Enter, TryEnter and Leave to
    /// guard a block of code.
    /// </summary>
    public class CCriticalSection { }

    public class CEvent : EventWaitHandle
    {
        public CEvent() : base(false, EventResetMode.AutoReset) { }
        public bool Wait(int timeOutInMs) => WaitOne(timeOutInMs);
    }

    public class CMutex
    {
        readonly Mutex mutex = new Mutex();
        public void Close() => mutex.Close();
        public void ReleaseMutex() => mutex.ReleaseMutex();
        public bool WaitForMutex() => mutex.WaitOne();
    }

    public enum CrestronStringEncoding { eEncodingASCII }

    // A text that keeps at most maxLength characters; compared with other texts by value.
    public class CrestronString
    {
        readonly int maxLength;
        string value = "";

        public CrestronString(CrestronStringEncoding encoding, int maxLength, object owner) { this.maxLength = maxLength; }

        public void UpdateValue(CrestronString text)
        {
            string s = text?.value ?? "";
            value = s.Length > maxLength ? s.Substring(0, maxLength) : s;
        }

        public override string ToString() => value;
        public override bool Equals(object obj) => obj is CrestronString other && other.value == value;
        public override int GetHashCode() => value.GetHashCode();
        public static bool operator ==(CrestronString a, CrestronString b) => a?.value == b?.value;
        public static bool operator !=(CrestronString a, CrestronString b) => !(a == b);

        public static implicit operator CrestronString(string s)
        {
            var text = new CrestronString(CrestronStringEncoding.eEncodingASCII, int.MaxValue, null);
            text.value = s ?? "";
            return text;
        }
    }
}
