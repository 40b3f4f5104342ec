// Stand-in for the 16-output audio matrix amplifier: not the device, only the JSON-over-TCP requests the module sends,
// one per line on 127.0.0.1:8080, each answered with one line of compact JSON: "type", "status", and for gets "value".
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;

public class Amplifier
{
    public readonly int[] Source = new int[16], Volume = new int[16], Mute = new int[16];
    // The type of each request served, in order.
    public readonly ConcurrentQueue<string> Served = new ConcurrentQueue<string>();
    readonly string username, password;
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 8080);

    public Amplifier(string username, string password)
    {
        this.username = username;
        this.password = password;
        for (int i = 0; i < 16; i++)
        {
            Source[i] = i + 1;
            Volume[i] = 50;
        }
    }

    public void Start()
    {
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop() => listener.Stop();

    // One connection after another; each must log in before anything else is applied.
    void Serve()
    {
        while (true)
        {
            TcpClient client;
            try { client = listener.AcceptTcpClient(); }
            catch (Exception) { return; } // stopped
            using (client)
            using (var reader = new StreamReader(client.GetStream()))
            using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true })
            {
                bool loggedIn = false;
                string line;
                try
                {
                    while ((line = reader.ReadLine()) != null)
                    {
                        var request = JsonDocument.Parse(line).RootElement;
                        string type = request.GetProperty("type").GetString();
                        writer.Write(Answer(type, request, ref loggedIn) + "\n");
                        Thread.Sleep(100);
                        Served.Enqueue(type);
                    }
                }
                catch (IOException) { }
            }
        }
    }

    string Answer(string type, JsonElement request, ref bool loggedIn)
    {
        if (type == "login")
        {
            loggedIn = request.GetProperty("username").GetString() == username && request.GetProperty("password").GetString() == password;
            Console.WriteLine($"login {request.GetProperty("username").GetString()}: {(loggedIn ? "accepted" : "refused")}");
            return Reply(type, loggedIn ? 200 : 401);
        }
        if (!loggedIn)
            return Reply(type, 402);
        switch (type)
        {
            case "get_outputsource1": return Reply(type, 200, Source);
            case "get_outputvol": return Reply(type, 200, Volume);
            case "get_muteoutput": return Reply(type, 200, Mute);
        }
        foreach (var item in request.GetProperty("value").EnumerateArray())
        {
            int output = item.GetProperty("index").GetInt32();
            string value = item.GetProperty("value").GetString();
            switch (type)
            {
                case "set_outputsource1": Source[output] = int.Parse(value); break;
                case "set_outputvol": Volume[output] = int.Parse(value); break;
                case "set_outputvolsign": Volume[output] = Math.Clamp(Volume[output] + (value == "vol_up" ? 1 : -1), 0, 100); break;
                case "set_muteoutput": Mute[output] = int.Parse(value); break;
                default: return Reply(type, 400);
            }
            Console.WriteLine($"{type} output {output + 1}: source {Source[output]}, volume {Volume[output]}, mute {Mute[output]}");
        }
        return Reply(type, 200);
    }

    static string Reply(string type, int status, int[] values = null)
    {
        string reply = $"{{\"type\":\"{type}\",\"status\":{status}";
        if (values != null)
            reply += ",\"value\":[" + string.Join(",", values.Select((v, i) => $"{{\"index\":{i},\"value\":\"{v}\"}}")) + "]";
        return reply + "}";
    }

    public static void Main(string[] args)
    {
        new Amplifier(args[0], args[1]).Start();
        Console.WriteLine("amplifier listening on 127.0.0.1:8080");
        Thread.Sleep(Timeout.Infinite);
    }
}
