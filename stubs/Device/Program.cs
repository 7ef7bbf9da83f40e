// Stand-in for the phone with the app installed (see Phone): starts the app from its launcher activity
// with the app's assets, then reads the user's commands from standard input until "quit" or its end.
using System;
using System.IO;

namespace Device
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var assets = args.Length == 2 && args[0] == "--assets" ? args[1] : Path.Combine(AppContext.BaseDirectory, "Assets");
            Console.WriteLine("[phone] commands: tap REF | type REF TEXT | enter REF | scroll REF [up] | swipe REF DIRECTION | back | answer TEXT | share FILE [MIME]"
                + " | push received|opened KEY=VALUE... | notifications on|off | sleep | resume | wait SECONDS | show | quit   (REF: #n, an AutomationId or a shown text)");
            Environment.ExitCode = new Phone(assets, typeof(Kleos.Mobile.Droid.SplashActivity).Assembly, Console.Out).Run(Console.In);
        }
    }
}
