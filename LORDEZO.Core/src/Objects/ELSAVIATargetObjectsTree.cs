/*
 * A TreeView that mirrors an objects manager. Each category becomes a top-level node, with its
 * untyped objects and its type nodes beneath it, and each type node holds that type's objects.
 * Assigning ObjectsManager moves the list-updated subscription to the new manager and rebuilds the
 * whole tree. The update event then refreshes only the "Project" category node. Image indexes 0, 1
 * and 2 mark category, type and object nodes. Tag holds the category name, the type or the object.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LORDEZO.Core.Objects;
using LORDEZO.Core.Services.Objects;

namespace LORDEZO.Forms.Objects {
    public class ELSAVIATargetObjectsTree : TreeView {
        #region Private Properties
        /// <summary>
        /// Set by UpdateControls only when a category named exactly "Project" exists. Otherwise it
        /// stays null, and UpdateProjectNode does nothing.
        /// </summary>
        private TreeNode _projectCategory = null;
        private ELSAVIATargetObjectsManager _objectsManager;

        public ELSAVIATargetObjectsTree() {
            FullRowSelect = true;
        }
        #endregion

        // Gets the Project's Node. Useful for dynamically adding items.
        public TreeNode ProjectCategory {
            get {
                return _projectCategory;
            }
        }

        #region Public Properties

        // Gets or sets the Objects Manager associated with this Tree.
        public ELSAVIATargetObjectsManager ObjectsManager {
            get {
                return _objectsManager;
            }
            set {
                if (_objectsManager != null) {
                    // Unsubscribes the previous manager so its updates no longer refresh this
                    // tree.
                    _objectsManager.ProjectObjectsListUpdated -= ObjectsManager_ProjectObjectsListUpdated;
                }
                _objectsManager = value;
                if (_objectsManager != null) {
                    _objectsManager.ProjectObjectsListUpdated += ObjectsManager_ProjectObjectsListUpdated;
                }
                // Runs even when the value is null, which leaves an empty tree.
                UpdateControls();
            }
        }

        #endregion Public Properties

        /// <summary>
        /// Clears and refills only the project node's children, reading them from
        /// GetProjectCategory rather than the Categories dictionary. The objects are added flat,
        /// without the type nodes that UpdateControls builds.
        /// </summary>
        private void UpdateProjectNode() {
            if (_projectCategory == null)
                return;

            _projectCategory.Nodes.Clear();
            ELSAVIAObjectsCategory category =  _objectsManager.GetProjectCategory();

            if (category == null)
                return;

            foreach (ELSAVIAObject obj in category.Objects) {
                // The label reads "ObjectType - Version", built from the object's two properties.
                TreeNode node = _projectCategory.Nodes.Add(obj.ObjectType + " - " + obj.Version);
                node.ImageIndex = 2;
                node.SelectedImageIndex = 2;
                // Takes the tree's current ContextMenuStrip. A menu assigned to the tree later
                // does not reach nodes that already exist.
                node.ContextMenuStrip = ContextMenuStrip;
                node.Tag = obj;
            }
        }

        private delegate void UpdateProjectNodeHandler();
        private void ObjectsManager_ProjectObjectsListUpdated(object sender, EventArgs e) {
            // The event can be raised on a non-UI thread. BeginInvoke queues the refresh on the
            // control's thread and returns without waiting for it.
            if (InvokeRequired == false) {
                UpdateProjectNode();
            } else {
                BeginInvoke(new UpdateProjectNodeHandler(UpdateProjectNode));
            }
        }
        #region Private Methods

        // Rebuilds the tree from the objects manager
        private void UpdateControls() {
            Nodes.Clear();
            // Cleared first, so a rebuild without a "Project" category leaves no stale node
            // reference.
            _projectCategory = null;

            if (ObjectsManager == null)
                return;

            foreach (string name in ObjectsManager.Categories.Keys) {
                TreeNode cat_node = Nodes.Add(name);
                cat_node.ImageIndex = 0;
                cat_node.SelectedImageIndex = 0;
                cat_node.Tag = name;

                ELSAVIAObjectsCategory category = ObjectsManager.Categories[name];

                // Get project category
                if (name == "Project") {
                    _projectCategory = cat_node;
                }


                // Add objects without types to category node
                foreach (ELSAVIAObject obj in category.Objects) {

                    // Objects held directly by the category sit beside the type nodes, ahead of
                    // them.
                    TreeNode node = cat_node.Nodes.Add(obj.ObjectType+" - "+obj.Version);
                    node.ImageIndex = 2;
                    node.SelectedImageIndex = 2;
                    node.ContextMenuStrip = ContextMenuStrip;
                    node.Tag = obj;
                }

                // Add types nodes
                foreach (ELSAVIAObjectsType type in category.ObjectsTypes.Values) {
                    TreeNode type_node = cat_node.Nodes.Add(type.Name);
                    type_node.ImageIndex = 1;
                    type_node.SelectedImageIndex = 1;
                    type_node.Tag = type;

                    // Add objects to type
                    foreach (ELSAVIAObject obj in type.Objects) {
                        TreeNode node = type_node.Nodes.Add(obj.ObjectType + " - " + obj.Version);
                        node.ImageIndex = 2;
                        node.SelectedImageIndex = 2;
                        node.ContextMenuStrip = ContextMenuStrip;
                        node.Tag = obj;
                    }
                }
            }
        }

        #endregion Private Methods

        #region General Helper Methods

        /// <summary>
        /// Reads the screen cursor position through Win32 GetCursorPos, so it works without mouse
        /// event arguments. It returns null when no node lies under the cursor.
        /// </summary>
        public TreeNode GetNodeAtCurrentMousePos () {
            // Get the current mouse position in screen coordinates.
            Point pp = new System.Drawing.Point();
            GetCursorPos(ref pp);
            
            // Convert the mouse position from screen to client coordinates.
            Point ClientPoint = this.PointToClient(pp);
            
            return GetNodeAt(ClientPoint);

        }

        // Add the GetCursorPos extern function.
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool GetCursorPos (ref Point lpPoint);
        #endregion
    }
}
