/*
 * Extension event delegates; three take EventArgs, while Modified passes a bool flag and Saved
 * passes the saved object.
 */
using System;

namespace LORDEZO.Core.Plugins
{
    public delegate void Initialized(object sender, EventArgs e);
    public delegate void Started(object sender, EventArgs e);
    public delegate void Closed(object sender, EventArgs e);
    public delegate void Modified(object sender, bool modify);
    public delegate void Saved(object sender, object objSaved);
}
