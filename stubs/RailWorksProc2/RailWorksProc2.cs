// Stand-in for the engine process RailWorksProc2.exe that the launcher's AutoTester starts. It
// loads no game: it answers the test hooks' events (through TestLib, stubs/TestLib) as the engine
// would. It posts FRONT_END_LOADED, then answers LOAD_ROUTES, LOAD_SCENARIOS, LOAD_SCENARIO (the
// scenario loads when its folder Content/Routes/<route>/Scenarios/<scenario> exists; otherwise it
// posts SCENARIO_FAILED with the reason and exits) and RUN_SCENARIO. It ends by itself when left
// idle for ten minutes.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

static class RailWorksProc2
{
    [DllImport("TestLib.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern void TestLibPostEvent(string eventName, string eventData);
    [DllImport("TestLib.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern bool TestLibEventPosted(string eventName);
    [DllImport("TestLib.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern string TestLibConsumeEvent(string eventName);

    static int Main(string[] args)
    {
        Console.WriteLine("RailWorksProc2 " + string.Join(" ", args));
        TestLibPostEvent("FRONT_END_LOADED", "");
        string route = "";
        DateTime idleUntil = DateTime.Now.AddMinutes(10);
        while (DateTime.Now < idleUntil)
        {
            if (TestLibEventPosted("LOAD_ROUTES"))
            {
                TestLibConsumeEvent("LOAD_ROUTES");
                TestLibPostEvent("ROUTES_LOADED", "");
            }
            else if (TestLibEventPosted("LOAD_SCENARIOS"))
            {
                route = TestLibConsumeEvent("LOAD_SCENARIOS");
                TestLibPostEvent("SCENARIOS_LOADED", route);
            }
            else if (TestLibEventPosted("LOAD_SCENARIO"))
            {
                string scenario = TestLibConsumeEvent("LOAD_SCENARIO");
                string folder = Path.Combine("Content", "Routes", route, "Scenarios", scenario);
                if (!Directory.Exists(folder))
                {
                    TestLibPostEvent("SCENARIO_FAILED", "No scenario folder " + folder);
                    return 1;
                }
                TestLibPostEvent("SCENARIO_LOADED", scenario);
            }
            else if (TestLibEventPosted("RUN_SCENARIO"))
            {
                TestLibConsumeEvent("RUN_SCENARIO");
                TestLibPostEvent("SCENARIO_RUN_SUCCEED", route);
            }
            else
            {
                Thread.Sleep(100);
                continue;
            }
            idleUntil = DateTime.Now.AddMinutes(10);
        }
        return 0;
    }
}
