// Stand-in for the CommonSelectorsModel selector component as a .NET caller holds it: the COM
// object's connection point for _ISelectorEvents, and the part the runtime's wrapper plays, which
// creates the event provider that _ISelectorEvents_Event's ComEventInterface attribute names.
// Neither the component nor COM is on these machines.
namespace Stubs
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using CommonSelectorsModel;

    public sealed class Selector : IConnectionPointContainer, IConnectionPoint, _ISelectorEvents_Event
    {
        private const int CONNECT_E_NOCONNECTION = unchecked((int) 0x80040200);

        private readonly SortedDictionary<int, _ISelectorEvents> m_Sinks = new SortedDictionary<int, _ISelectorEvents>();
        private int m_LastCookie;
        private _ISelectorEvents_Event m_EventProvider;

        /// <summary>
        /// Raises ExpandPath to each advised sink in the order they were advised, and returns the
        /// expanded paths they hand back.
        /// </summary>
        public string[] RaiseExpandPath(string path)
        {
            List<string> expandedPaths = new List<string>();
            foreach (_ISelectorEvents sink in m_Sinks.Values)
            {
                sink.ExpandPath(path, out string expandedPath);
                expandedPaths.Add(expandedPath);
            }
            return expandedPaths.ToArray();
        }

        /// <summary>
        /// The wrapper's final release: disposes the event provider, if one was created.
        /// </summary>
        public void Release()
        {
            (m_EventProvider as IDisposable)?.Dispose();
            m_EventProvider = null;
        }

        private _ISelectorEvents_Event EventProvider
        {
            get
            {
                if (m_EventProvider == null)
                {
                    Type providerType = typeof(_ISelectorEvents_Event).GetCustomAttribute<ComEventInterfaceAttribute>().EventProvider;
                    m_EventProvider = (_ISelectorEvents_Event) Activator.CreateInstance(providerType, this);
                }
                return m_EventProvider;
            }
        }

        event _ISelectorEvents_ExpandPathEventHandler _ISelectorEvents_Event.ExpandPath
        {
            add { EventProvider.ExpandPath += value; }
            remove { EventProvider.ExpandPath -= value; }
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(_ISelectorEvents).GUID)
            {
                throw new COMException("No connection point for " + riid, CONNECT_E_NOCONNECTION);
            }
            ppCP = this;
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = ++m_LastCookie;
            m_Sinks.Add(pdwCookie, (_ISelectorEvents) pUnkSink);
        }

        public void Unadvise(int dwCookie)
        {
            if (!m_Sinks.Remove(dwCookie))
            {
                throw new COMException("No sink for cookie " + dwCookie, CONNECT_E_NOCONNECTION);
            }
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) => throw new NotImplementedException();

        public void GetConnectionInterface(out Guid pIID) => throw new NotImplementedException();

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) => throw new NotImplementedException();

        public void EnumConnections(out IEnumConnections ppEnum) => throw new NotImplementedException();
    }
}
