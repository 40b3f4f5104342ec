// The host's part, as the control system's SIMPL program does it: creates the module, fills its parameters,
// starts it, turns typed lines into its inputs and shows its analog outputs.
using System;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;
using UserModule_EPISODE_EA_RSP_V1_1;

public static class Host
{
    // The module's digital input arrays, 16 signals each from signal 0 on; SET_OUTPUT_VOLUME is analog inputs 0-15,
    // OUTPUT_SOURCE analog outputs 0-15 and OUTPUT_VOLUME 16-31.
    static readonly string[] DigitalInputs = { "SELECT_OUTPUT", "SELECT_INPUT", "OUTPUT_VOLUME_UP", "OUTPUT_VOLUME_DOWN", "MUTE_OUTPUT" };

    public static UserModuleClass_EPISODE_EA_RSP_V1_1 Start(string ipAddress, string username, string password)
    {
        var module = new UserModuleClass_EPISODE_EA_RSP_V1_1("EPISODE_EA_RSP_V1_1", "1", CrestronStringEncoding.eEncodingASCII);
        module.LogosSplusInitialize();
        module.m_ParameterList[10].UpdateValue(ipAddress);
        module.m_ParameterList[11].UpdateValue(username);
        module.m_ParameterList[12].UpdateValue(password);
        module.AnalogOutputChanged = (signal, value) =>
            Console.WriteLine($"{(signal < 16 ? "OUTPUT_SOURCE" : "OUTPUT_VOLUME")}[{signal % 16 + 1}] = {value}");
        module.FunctionMain(null);
        return module;
    }

    // NAME N pushes and releases that input; SET_OUTPUT_VOLUME N LEVEL sets that analog input.
    public static void HandleLine(SplusObject module, string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length >= 2 && int.TryParse(words[1], out int n) && n >= 1 && n <= 16)
        {
            int array = Array.IndexOf(DigitalInputs, words[0]);
            if (array >= 0 && words.Length == 2)
            {
                var input = module.m_DigitalInputList[(uint)(array * 16 + n - 1)];
                input.Value = 1;
                input.Value = 0;
                return;
            }
            if (words[0] == "SET_OUTPUT_VOLUME" && words.Length == 3 && ushort.TryParse(words[2], out ushort level))
            {
                module.m_AnalogInputList[(uint)(n - 1)].UshortValue = level;
                return;
            }
        }
        Console.WriteLine("usage: SELECT_OUTPUT|SELECT_INPUT|OUTPUT_VOLUME_UP|OUTPUT_VOLUME_DOWN|MUTE_OUTPUT N, or SET_OUTPUT_VOLUME N LEVEL, with N from 1 to 16");
    }

    public static void Main(string[] args)
    {
        var module = Start(args[0], args[1], args[2]);
        string line;
        while ((line = Console.ReadLine()) != null)
            HandleLine(module, line);
    }
}
