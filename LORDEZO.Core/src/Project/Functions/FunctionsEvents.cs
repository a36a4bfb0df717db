/*
 * Delegate with sender and EventArgs for updates to the functions list.
 */
using System;

namespace LORDEZO.Core.Project.Functions
{
    public delegate void FunctionsListUpdated(object sender, EventArgs e);

}
