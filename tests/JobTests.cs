// One test a job: the module started and driven by the example's own code, against the amplifier stand-in on 127.0.0.1:8080.
// All in one class, so they run one after another.
using System;
using System.Linq;
using System.Threading;
using UserModule_EPISODE_EA_RSP_V1_1;
using Xunit;

public class JobTests : IDisposable
{
    /// <summary>
    /// The module gets these same credentials from Start by default, so only a test that passes
    /// another password is refused.
    /// </summary>
    readonly Amplifier amplifier = new Amplifier("admin", "secret");
    /// <summary>
    /// Null until Start has run, which Dispose allows for.
    /// </summary>
    UserModuleClass_EPISODE_EA_RSP_V1_1 module;

    void Start(string password = "secret")
    {
        amplifier.Start();
        module = Host.Start("127.0.0.1", "admin", password);
    }

    // Logged in and the start's three reads answered.
    void StartReady()
    {
        Start();
        // The amplifier queues a type only after writing its answer and sleeping 100 ms, so
        // get_muteoutput in Served means that answer has already gone out.
        WaitFor(() => amplifier.Served.Contains("get_muteoutput"));
    }

    static void WaitFor(Func<bool> condition)
    {
        // Polls every 20 ms, and Assert.True fails the test with "timed out" once 5 seconds have
        // passed.
        var end = DateTime.UtcNow.AddSeconds(5);
        while (!condition())
        {
            Assert.True(DateTime.UtcNow < end, "timed out");
            Thread.Sleep(20);
        }
    }

    /// <summary>
    /// Output n maps to analog output n-1 (0-15) for sources and to 15+n for volumes, so output 1's
    /// volume is signal 16, the first of 16-31.
    /// </summary>
    ushort OutputSource(uint n) => module.m_AnalogOutputList[n - 1].Value;
    ushort OutputVolume(uint n) => module.m_AnalogOutputList[15 + n].Value;

    public void Dispose()
    {
        // xUnit builds a new instance for each test, and stopping the listener frees port 8080 for
        // the next test's amplifier.
        module?.Dispose();
        amplifier.Stop();
    }

    [Fact]
    public void LogsInAndReadsBackSourcesAndVolumes()
    {
        // The amplifier's arrays count from 0, so these values belong to output 2's source and
        // output 3's volume, set before the module reads them at start.
        amplifier.Source[1] = 7;
        amplifier.Volume[2] = 35;
        Start();
        WaitFor(() => OutputSource(2) == 7 && OutputVolume(3) == 35);
    }

    [Fact]
    public void RoutesTheSelectedInputToTheSelectedOutputOnce()
    {
        StartReady();
        Host.HandleLine(module, "SELECT_OUTPUT 2");
        Host.HandleLine(module, "SELECT_INPUT 1");
        // Source[1] is output 2, now routed to input 1.
        WaitFor(() => amplifier.Source[1] == 1);
        Host.HandleLine(module, "SELECT_INPUT 3");
        // A later request whose effect marks that the requests sent ahead of it on the same
        // connection have already been served in order.
        Host.HandleLine(module, "SET_OUTPUT_VOLUME 16 10");
        WaitFor(() => amplifier.Volume[15] == 10);
        Assert.Equal(1, amplifier.Source[1]);
        // Exactly one set_outputsource1 was served, so the second SELECT_INPUT sent no new route.
        Assert.Single(amplifier.Served, "set_outputsource1");
    }

    [Fact]
    public void StepsVolumeUpAndDown()
    {
        StartReady();
        Host.HandleLine(module, "OUTPUT_VOLUME_UP 1");
        // Volumes start at 50, and one up step adds 1, so 51 must reach both the amplifier and
        // output 1's volume feedback.
        WaitFor(() => amplifier.Volume[0] == 51 && OutputVolume(1) == 51);
        Host.HandleLine(module, "OUTPUT_VOLUME_DOWN 1");
        WaitFor(() => amplifier.Volume[0] == 50 && OutputVolume(1) == 50);
    }

    [Fact]
    public void SetsVolume()
    {
        StartReady();
        Host.HandleLine(module, "SET_OUTPUT_VOLUME 4 40");
        WaitFor(() => amplifier.Volume[3] == 40);
    }

    [Fact]
    public void TogglesMuteFromTheAmplifiersState()
    {
        // Output 1 starts muted, so the first MUTE_OUTPUT must unmute it (0) and the second mute
        // it again (1).
        amplifier.Mute[0] = 1;
        StartReady();
        Host.HandleLine(module, "MUTE_OUTPUT 1");
        WaitFor(() => amplifier.Mute[0] == 0);
        Host.HandleLine(module, "MUTE_OUTPUT 1");
        WaitFor(() => amplifier.Mute[0] == 1);
    }

    [Fact]
    public void WrongPasswordGetsNoFeedbackAndLogsInAgainWhenRefused()
    {
        Start("wrong");
        WaitFor(() => amplifier.Served.Contains("login"));
        Host.HandleLine(module, "SET_OUTPUT_VOLUME 1 40");
        // A refused login is answered 401, and a second login in Served shows the module tried
        // again.
        WaitFor(() => amplifier.Served.Count(type => type == "login") == 2);
        // Still 50, so the volume set was never applied.
        Assert.Equal(50, amplifier.Volume[0]);
        // The amplifier's sources are 1 to 16, so zeros show that no source reading reached the
        // module.
        Assert.All(Enumerable.Range(1, 16), n => Assert.Equal(0, OutputSource((uint)n)));
    }
}
