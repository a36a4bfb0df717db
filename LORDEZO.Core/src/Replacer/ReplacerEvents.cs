/*
 * Start and end delegates for replace runs, each taking a sender and EventArgs.
 */
using System;

namespace LORDEZO.Core.Replacer
{
    public delegate void ReplaceStarted(object sender, EventArgs e);

    public delegate void ReplaceTerminated(object sender, EventArgs e);
}
