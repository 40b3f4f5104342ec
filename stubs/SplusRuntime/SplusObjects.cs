// Stand-in for the control system's SIMPL+ runtime: the module's base class, its signals and its TCP client.
// The host (here the example) fills the parameters, sets the inputs and watches the analog outputs.
using System;
using System.Collections.Generic;
using System.Threading;
using Crestron.SimplSharp;

namespace Crestron.Logos.SplusObjects
{
    public abstract class SplusObject : IDisposable
    {
        readonly object eventLock = new object();
        internal readonly List<SplusTcpClient> Clients = new List<SplusTcpClient>();

        public Dictionary<uint, DigitalInput> m_DigitalInputList = new Dictionary<uint, DigitalInput>();
        public Dictionary<uint, AnalogInput> m_AnalogInputList = new Dictionary<uint, AnalogInput>();
        public Dictionary<uint, AnalogOutput> m_AnalogOutputList = new Dictionary<uint, AnalogOutput>();
        public Dictionary<uint, StringParameter> m_ParameterList = new Dictionary<uint, StringParameter>();
        public SplusStructureBase NVRAM;
        // The host's view of the analog outputs: called with the signal number and the new value.
        public Action<uint, ushort> AnalogOutputChanged;

        protected SplusObject(string instanceName, string referenceId, CrestronStringEncoding encoding) { }

        public abstract object FunctionMain(object obj);
        public abstract void LogosSplusInitialize();
        public abstract void LogosSimplSharpInitialize();

        public void Trace(string format, params object[] args) => Console.Write(string.Format(format, args));
        public void MakeString(CrestronString target, string format, params object[] args) => target.UpdateValue(string.Format(format, args));

        // Writes source into target from the given position on.
        public void SetString(CrestronString source, int position, CrestronString target)
        {
            string s = target.ToString().PadRight(position - 1), text = source.ToString();
            int end = position - 1 + text.Length;
            target.UpdateValue(s.Substring(0, position - 1) + text + (s.Length > end ? s.Substring(end) : ""));
        }

        // One event at a time runs in a module: these take its lock and ObjectFinallyHandler gives it back.
        public SplusExecutionContext SplusThreadStartCode(object eventInfo)
        {
            Monitor.Enter(eventLock);
            return new SplusExecutionContext();
        }

        public SplusExecutionContext SplusFunctionMainStartCode() => SplusThreadStartCode(null);
        public void ObjectFinallyHandler(object eventInfo = null) => Monitor.Exit(eventLock);
        public void ObjectCatchHandler(Exception e) => Console.WriteLine(e);
        /// <summary>
        /// Returns at once in this stub. The SIMPL+ runtime blocks here until the program has
        /// finished initializing.
        /// </summary>
        public void WaitForInitializationComplete() { }

        // The host stops the module: its sockets close and stay closed.
        public void Dispose()
        {
            foreach (var client in Clients)
                client.Close();
        }
    }

    public class SplusExecutionContext
    {
        public int SourceCodeLine;
    }

    public class SplusStructAttribute : Attribute
    {
        public SplusStructAttribute(int size, bool isNvram, bool isArray) { }
    }

    public class SplusStructureBase
    {
        public SplusStructureBase(SplusObject owner) { }
        public void PopulateCustomAttributeList(bool value) { }
    }

    public class SocketInfo
    {
        public SocketInfo(int count, SplusObject owner) { }
        public bool ResolveHostName = true;
    }

    public static class InitialParametersClass
    {
        public static bool ResolveHostName;
    }

    public class StringParameter : CrestronString
    {
        public StringParameter(uint signal, SplusObject owner) : base(CrestronStringEncoding.eEncodingASCII, 255, owner) { }
    }

    public class InOutArray<T>
    {
        readonly T[] items;
        public InOutArray(int count, SplusObject owner) { items = new T[count]; }
        public T this[uint index] { get => items[index - 1]; set => items[index - 1] = value; }
    }

    public class InputChangeHandlerWrapper
    {
        public readonly Func<object, object> Handler;
        public InputChangeHandlerWrapper(Func<object, object> handler, bool flag) { Handler = handler; }
    }

    public class SocketHandlerWrapper : InputChangeHandlerWrapper
    {
        public SocketHandlerWrapper(Func<object, object> handler, bool flag) : base(handler, flag) { }
    }

    public class SignalEventArgs
    {
        public int ArrayIndex;
    }

    public class SocketEventInfo
    {
        public int SocketStatus;
    }

    public abstract class SplusInput
    {
        readonly uint signal, arrayBase;
        protected SplusInput(uint signal, uint arrayBase) { this.signal = signal; this.arrayBase = arrayBase; }

        protected void Fire(List<InputChangeHandlerWrapper> handlers)
        {
            var args = new SignalEventArgs { ArrayIndex = (int)(signal - arrayBase + 1) };
            foreach (var wrapper in handlers)
                wrapper.Handler(args);
        }
    }

    public class DigitalInput : SplusInput
    {
        int value;
        public readonly List<InputChangeHandlerWrapper> OnDigitalPush = new List<InputChangeHandlerWrapper>();
        public readonly List<InputChangeHandlerWrapper> OnDigitalRelease = new List<InputChangeHandlerWrapper>();
        public DigitalInput(uint signal, uint arrayBase, SplusObject owner) : base(signal, arrayBase) { }

        // Set by the host: going to 1 runs the push handlers, going to 0 the release ones.
        public int Value
        {
            get => value;
            set
            {
                if ((value != 0) == (this.value != 0))
                    return;
                this.value = value;
                Fire(value != 0 ? OnDigitalPush : OnDigitalRelease);
            }
        }
    }

    public class AnalogInput : SplusInput
    {
        ushort value;
        public readonly List<InputChangeHandlerWrapper> OnAnalogChange = new List<InputChangeHandlerWrapper>();
        public AnalogInput(uint signal, uint arrayBase, SplusObject owner) : base(signal, arrayBase) { }

        // Set by the host: each new value runs the change handlers.
        public ushort UshortValue
        {
            get => value;
            set { this.value = value; Fire(OnAnalogChange); }
        }

        public short ShortValue => (short)value;
    }

    public class AnalogOutput
    {
        readonly uint signal;
        readonly SplusObject owner;
        ushort value;
        public AnalogOutput(uint signal, SplusObject owner) { this.signal = signal; this.owner = owner; }

        public ushort Value
        {
            get => value;
            set
            {
                if (value == this.value)
                    return;
                this.value = value;
                owner.AnalogOutputChanged?.Invoke(signal, value);
            }
        }
    }
}
