/*
 * Expands each command-line path through the selector's ExpandPath event and prints every answer,
 * then fills, prints and clears a qualifier set. Handlers go through the selector's
 * _ISelectorEvents_Event, whose provider advises one sink per added handler, so the order of adds
 * and removes decides how many lines each path prints.
 */
namespace Example
{
    using System;
    using CommonSelectorsModel;
    using Stubs;

    /// <summary>
    /// Does what a .NET caller of the interop assembly does: handles the selector's ExpandPath and
    /// keeps a qualifier set through IQualifiers2.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- PATH...");
                return 1;
            }

            Selector selector = new Selector();
            _ISelectorEvents_Event events = selector;
            _ISelectorEvents_ExpandPathEventHandler expand = (string path, out string expandedPath) => expandedPath = Environment.ExpandEnvironmentVariables(path);
            // Adding the same delegate a second time advises a second sink, so the first Raise
            // prints each path twice.
            events.ExpandPath += expand;
            events.ExpandPath += expand;
            Raise(selector, args);

            // This new lambda equals no added handler, so no sink is removed; removing expand next
            // drops one of its two sinks, leaving one answer per path.
            events.ExpandPath -= (string path, out string expandedPath) => expandedPath = path;
            events.ExpandPath -= expand;
            Raise(selector, args);

            IQualifiers2 qualifiers = new Qualifiers();
            qualifiers.Name = "documents";
            qualifiers.AddQualifier("*.doc");
            qualifiers.AddQualifier("*.txt");
            Console.WriteLine(qualifiers.Name + ": " + string.Join(", ", (string[]) qualifiers.GetQualifiers()));
            qualifiers.ClearQualifiers();
            Console.WriteLine(qualifiers.Name + ": " + string.Join(", ", (string[]) qualifiers.GetQualifiers()));

            // Disposes the event provider, which unadvises the sink still left.
            selector.Release();
            return 0;
        }

        private static void Raise(Selector selector, string[] paths)
        {
            foreach (string path in paths)
            {
                foreach (string expandedPath in selector.RaiseExpandPath(path))
                {
                    Console.WriteLine(path + " -> " + expandedPath);
                }
            }
        }
    }
}
