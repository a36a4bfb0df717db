/*
 * Delegate with sender and EventArgs for settings updates.
 */
using System;

namespace LORDEZO.Core.Services.Settings
{
    public delegate void SettingsUpdated(object sender, EventArgs e);
}
