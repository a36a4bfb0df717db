/*
 * Event data for project panel events: a tree node, a reference and a function name that starts
 * empty.
 */
using System;
using System.Windows.Forms;
using LORDEZO.Core;

namespace LORDEZO.Forms.Panels {
  // Event Args for Project Panel
  public class ELSAVIAProjectPanelEventArgs : EventArgs {
    
    public TreeNode Node;
    public string FunctionName = String.Empty;
    
    public ELSAVIAReference Reference;
  }
}
