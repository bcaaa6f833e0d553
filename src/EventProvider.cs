/*
 * Connects managed handlers to a COM component's ExpandPath event through its connection point.
 * The provider holds the component only weakly, looks up the connection point on the first add,
 * and advises one sink helper per handler, keeping each sink's cookie. Removal unadvises the first
 * sink whose delegate equals the handler, and releases the connection point when that sink was the
 * last. Dispose and Finalize unadvise all remaining sinks and release the connection point,
 * swallowing any exception.
 */
namespace CommonSelectorsModel {
    using System;
    using System.Collections;

    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;


    internal sealed partial class _ISelectorEvents_EventProvider : _ISelectorEvents_Event, IDisposable   
    {
        /// <summary>
        /// Init reads Target, so the component must still be reachable when the first handler is
        /// added.
        /// </summary>
        private WeakReference m_wkConnectionPointContainer;
        /// <summary>
        /// One sink per added handler, in add order; null before the first add and after the last
        /// removal.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        private void Init()
        {
            // The interface GUID selects which connection point the container hands back.
            Guid guid = typeof(_ISelectorEvents).GUID;
            ((IConnectionPointContainer) m_wkConnectionPointContainer.Target).FindConnectionPoint(ref guid, out m_ConnectionPoint);
            m_aEventSinkHelpers = new ArrayList();
        }

        public void add_ExpandPath(_ISelectorEvents_ExpandPathEventHandler handler)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                // A fresh sink per handler; Advise fills the cookie that removal later passes to
                // Unadvise.
                _ISelectorEvents_SinkHelper wSinkHelper = new _ISelectorEvents_SinkHelper();
                m_ConnectionPoint.Advise(wSinkHelper, out wSinkHelper.m_dwCookie);
                wSinkHelper.m_ExpandPathDelegate = handler;
                m_aEventSinkHelpers.Add(wSinkHelper);
            }
        }

        public void remove_ExpandPath(_ISelectorEvents_ExpandPathEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    // Count is taken before RemoveAt, so a value of 1 means the last sink is
                    // going; with two handlers, removing one keeps the connection point.
                    int wCookieCount = m_aEventSinkHelpers.Count;
                    int wIndex = 0;
                    if (0 < wCookieCount)
                    {
                        do
                        {
                            _ISelectorEvents_SinkHelper wSinkHelper = (_ISelectorEvents_SinkHelper) m_aEventSinkHelpers[wIndex];
                            // Only the first match is removed, so a handler added twice needs two
                            // removals.
                            if (wSinkHelper.m_ExpandPathDelegate != null && wSinkHelper.m_ExpandPathDelegate.Equals(handler))
                            {
                                m_aEventSinkHelpers.RemoveAt(wIndex);
                                m_ConnectionPoint.Unadvise(wSinkHelper.m_dwCookie);
                                if (wCookieCount == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    // Nulling both fields makes the next add call Init again.
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            wIndex++;
                        }
                        while (wIndex < wCookieCount);
                    }
                }
            }
        }

        public _ISelectorEvents_EventProvider(Object connectionPointContainer)
        {
            // The cast throws InvalidCastException for an object that is not a connection point
            // container.
            m_wkConnectionPointContainer = new WeakReference((IConnectionPointContainer) connectionPointContainer, false);
        }

        public void Dispose()
        {
            // Shares Finalize's cleanup; suppressing finalization afterwards keeps the runtime
            // from queuing this object for finalization.
            Finalize();
            GC.SuppressFinalize(this);
        }

        event _ISelectorEvents_ExpandPathEventHandler _ISelectorEvents_Event.ExpandPath
        {
            add { add_ExpandPath(value); }
            remove { remove_ExpandPath(value); }
        }

        public void Finalize()
        {
            try
            {
                // Null before the first add and after the last removal: nothing is advised then.
                if (m_ConnectionPoint != null)
                {
                    foreach (_ISelectorEvents_SinkHelper wSinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(wSinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                }
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// The sink that add_ExpandPath advises; the component calls its ExpandPath, which hands the
    /// handler's expanded path back.
    /// </summary>
    internal sealed class _ISelectorEvents_SinkHelper : _ISelectorEvents
    {
        public _ISelectorEvents_ExpandPathEventHandler m_ExpandPathDelegate;
        public int m_dwCookie;

        public void ExpandPath(string path, out string expandedPath)
        {
            // With no delegate set, the component receives a null expanded path.
            expandedPath = null;
            if (m_ExpandPathDelegate != null)
            {
                m_ExpandPathDelegate(path, out expandedPath);
            }
        }
    }


}
