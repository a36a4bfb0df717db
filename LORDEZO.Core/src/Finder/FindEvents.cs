/*
 * Delegates in the standard sender and EventArgs shape for FindStarted and FindTerminated.
 */
using System;

namespace LORDEZO.Core.Finder
{
    public delegate void FindStarted(object sender, EventArgs e);
    public delegate void FindTerminated(object sender, EventArgs e);
}
