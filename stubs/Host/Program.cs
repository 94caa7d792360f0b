// Stand-in for the phone: starts the app, shows its screen as text and reads the user's commands
// (tap N, type N text, refresh N, pick N, back, network on|off, show, quit) from standard input.
using System;
using System.Globalization;
using ALSAVEX;

namespace Stubs.Host
{
    public static class Program
    {
        public static void Main()
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            Phone.Said += line => Console.WriteLine("  >> " + line);
            var screen = Screen.Start(() => new App());
            Console.WriteLine(screen.Render());
            string command;
            while ((command = Console.ReadLine()) != null && command.Trim() != "quit")
            {
                Console.WriteLine("$ " + command);
                var error = screen.Execute(command);
                if (error != null) Console.WriteLine("?? " + error);
                Console.WriteLine(screen.Render());
            }
        }
    }
}
