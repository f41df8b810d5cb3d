// Example entry point of the device stand-in, linked into src/Droid: it does the device's part
// of starting the app (the activity whose [Activity] says MainLauncher) and hands the console to
// the screen.
using System;
using DeviceStandIn;

static class Program
{
    static void Main()
    {
        var screen = new Screen(Console.In, Console.Out) { Echo = Console.IsInputRedirected };
        screen.Launch(typeof(Program).Assembly);
        screen.Loop();
    }
}
