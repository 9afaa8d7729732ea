/*
 * A console harness that builds a Host from up to five arguments and loads the plugin. It then
 * presses one menu caption per input line until end of input, disposes the plugin and prints the
 * captions that remain.
 */
using System;
using Plugin;
using Resto.Front.Api;

namespace Example
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            // A missing or empty argument counts as null. With args "Till" "" "Cafe" this gives a
            // terminal, no group, and a restaurant whose code and company are null.
            string Arg(int i) => i < args.Length && args[i] != "" ? args[i] : null;
            var host = new Host(
                Arg(0) == null ? null : new Terminal { Id = Guid.NewGuid(), Name = Arg(0) },
                Arg(1) == null ? null : new TerminalsGroup { Id = Guid.NewGuid(), Name = Arg(1) },
                Arg(2) == null ? null : new Restaurant { Name = Arg(2), DepartmentCode = Arg(3), CompanyName = Arg(4), DepartmentId = Guid.NewGuid() });
            // The Host must exist first, because its constructor sets PluginContext.Log and
            // Operations, which the plugin reads.
            var plugin = new EntryPoint();
            Console.WriteLine("Plugins menu: " + string.Join(", ", host.Menu.Keys));
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // A caption that is not in the menu throws KeyNotFoundException inside Press,
                // which logs it as an error.
                host.Press(line);
            }

            plugin.Dispose();
            Console.WriteLine("Plugins menu: " + string.Join(", ", host.Menu.Keys));
        }
    }
}
