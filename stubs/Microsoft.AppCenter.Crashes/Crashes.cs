// Stand-in for Microsoft.AppCenter.Crashes (no registry serves it), the online crash-report
// service: reported errors go to the trace listeners instead of the service.
using System;
using System.Diagnostics;

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception) => Trace.TraceError(exception.ToString());
    }
}
