/*
 * Checks how adding, removing and releasing ExpandPath handlers turn into advised and unadvised
 * sinks on the selector. RaiseExpandPath returns one answer per sink in advise order, so its
 * length and contents show which sinks remain.
 */
namespace Tests
{
    using System;
    using CommonSelectorsModel;
    using Stubs;
    using Xunit;

    /// <summary>
    /// Each test goes through the selector's _ISelectorEvents_Event, so through the provider that
    /// its ComEventInterface attribute names, as the runtime joins them.
    /// </summary>
    public class EventProviderTests
    {
        /// <summary>
        /// Prefixes the path so an answer shows it came from this handler.
        /// </summary>
        private static void Expand(string path, out string expandedPath)
        {
            expandedPath = "/home/" + path;
        }

        /// <summary>
        /// A second, distinct handler; removing it where it was never added matches no sink.
        /// </summary>
        private static void Unknown(string path, out string expandedPath)
        {
            expandedPath = path;
        }

        [Fact]
        public void EachAddedHandlerAnswersTheRaisedPath()
        {
            Selector selector = new Selector();
            _ISelectorEvents_Event events = selector;
            events.ExpandPath += Expand;
            Assert.Equal(new[] { "/home/a" }, selector.RaiseExpandPath("a"));
            events.ExpandPath += Expand;
            Assert.Equal(new[] { "/home/a", "/home/a" }, selector.RaiseExpandPath("a"));
        }

        [Fact]
        public void RemovingTakesTheFirstMatchingSinkAndTheLastReleasesTheConnectionPoint()
        {
            Selector selector = new Selector();
            _ISelectorEvents_Event events = selector;
            // Removing before any add matches nothing and does not throw.
            events.ExpandPath -= Expand;
            events.ExpandPath += Expand;
            events.ExpandPath += Expand;
            events.ExpandPath -= Unknown;
            // Both copies of Expand are still advised after the unmatched removal.
            Assert.Equal(2, selector.RaiseExpandPath("a").Length);
            events.ExpandPath -= Expand;
            Assert.Equal(new[] { "/home/a" }, selector.RaiseExpandPath("a"));
            // The last sink is unadvised, then Marshal.ReleaseComObject, COM's own, has no
            // support on this platform.
            Assert.Throws<PlatformNotSupportedException>(() => events.ExpandPath -= Expand);
            // The last sink was unadvised before the exception, so nothing answers.
            Assert.Empty(selector.RaiseExpandPath("a"));
        }

        [Fact]
        public void ReleasingTheSelectorUnadvisesEverySink()
        {
            // A removal alone creates the provider with no sinks; Release then disposes it without
            // error.
            Selector idle = new Selector();
            ((_ISelectorEvents_Event) idle).ExpandPath -= Expand;
            idle.Release();

            Selector selector = new Selector();
            _ISelectorEvents_Event events = selector;
            events.ExpandPath += Expand;
            events.ExpandPath += Unknown;
            selector.Release();
            // Disposing the provider unadvised both sinks, whichever handler each held.
            Assert.Empty(selector.RaiseExpandPath("a"));
        }
    }
}
