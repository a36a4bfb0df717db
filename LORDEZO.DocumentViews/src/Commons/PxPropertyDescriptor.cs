/*
 * Declares the handler signature for property-spec events, which carry PxPropertySpecEventArgs.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;


namespace LORDEZO.DocumentViews.Commons
{
    public delegate void PxPropertySpecEventHandler(object sender, LORDEZO.DocumentViews.Commons.PxPropertySpecEventArgs e);
}
