/*
 * Delegate with the sender and EventArgs shape for updates to the project objects list.
 */
using System;

namespace LORDEZO.Core.Objects
{
    public delegate void ProjectObjectsListUpdated(object sender, EventArgs e);
}
