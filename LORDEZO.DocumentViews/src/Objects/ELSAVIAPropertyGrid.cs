/*
 * Shows a ELSAVIAObject by wrapping it in a new ELSAVIAObjectPropertiesRecord, and turns edits and
 * double-clicks on event rows into SelectObjectEvent and CreateObjectEvent for the host. Setting
 * SelectedObject through this class routes through UpdateDataObject, so the base grid then holds
 * the wrapper or null. Rows are matched to PxPropertySpec entries by their label. A spec whose Tag
 * is a ELSAVIAObjectEvent is an event row, and its value is a handler name. HookDoubleClick
 * attaches only to child controls that exist when it is called.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Runtime;
using LORDEZO.DocumentViews.Commons;
using LORDEZO.Core.Services.Objects;
using LORDEZO.Core.Services;

namespace LORDEZO.DocumentViews.Objects
{ 
	/// <summary>
	/// Property grid that wraps a ELSAVIAObject in a ELSAVIAObjectPropertiesRecord and creates or selects
	/// event handlers on double-click.
	/// </summary>
	public class ELSAVIAPropertyGrid : PropertyGrid
	{
        /// <summary>
        /// Static, so it is shared by every grid instance. It holds the CANOpen data of the last
        /// selected "CANOpen" row, or null after any other row is selected.
        /// </summary>
        public static object CanOpenData;
		public ELSAVIAPropertyGrid()
		{            
		}

        /// <summary>
        /// The wrapper built for the current object; it is null when the selection is not a
        /// ELSAVIAObject.
        /// </summary>
        protected ELSAVIAObjectPropertiesRecord _record;
               
        /// <summary>
        /// Each call adds another set of handlers. Pair it with one UnhookDoubleClick so
        /// double-clicks are not handled twice.
        /// </summary>
        public void HookDoubleClick()
        {
            HookControlsDoubleClick(this, true);
        }

        public void UnhookDoubleClick()
        {
            HookControlsDoubleClick(this, false);
        }
        /// <summary>
        /// Walks the whole child tree depth-first. The grid view type is internal to WinForms, so
        /// it is matched by its full type name. Recursion also descends into the matched view.
        /// </summary>
        protected void HookControlsDoubleClick(Control c, bool connect)
        {
            foreach (Control ctl in c.Controls)
            {
                if (ctl.GetType().FullName == "System.Windows.Forms.PropertyGridInternal.PropertyGridView")
                {
                    HookPropertyGridView(ctl, connect);
                }
                HookControlsDoubleClick(ctl, connect);
            }
        }
        protected void HookPropertyGridView(Control c, bool connect)
        {
            object item = null;
            // The inner edit box is reached through the non-public "Edit" property.
            // Mono's grid view has no "Edit" property: there the edit box is its child text box.
            if (c.GetType().GetProperty("Edit", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) == null)
            {
                // When several children match, the last one is used.
                foreach (Control child in c.Controls)
                    if (child is TextBox || child.GetType().Name.Contains("TextBox"))
                        item = child;
            }
            else
                item = c.GetPropertyValue("Edit");
            if (item == null)
                return;
            Control ctl = item as Control;            

            if (ctl == null)
                return;
            if (connect == true)
            {
                ctl.MouseClick += new MouseEventHandler(This_MouseClick);
                ctl.MouseDoubleClick += new MouseEventHandler(This_MouseDoubleClick);
                ctl.DoubleClick += new EventHandler(This_DoubleClick);
            }
            else
            {
                // Removing a new delegate works because delegates with the same target and method
                // compare equal, so this undoes the matching += above.
                ctl.MouseClick -= new MouseEventHandler(This_MouseClick);
                ctl.MouseDoubleClick -= new MouseEventHandler(This_MouseDoubleClick);
                ctl.DoubleClick -= new EventHandler(This_DoubleClick);
            }
        }      
       
        /// <summary>
        /// Hides the base property. Only assignments made through a ELSAVIAPropertyGrid reference
        /// run this setter. The getter returns the wrapper record, not the ELSAVIAObject that was
        /// assigned.
        /// </summary>
        public new object SelectedObject
        {
            get
            {
                return base.SelectedObject;
            }
            set
            {
                // Categorized sorting is forced again on every assignment.
                this.PropertySort = System.Windows.Forms.PropertySort.Categorized;          
                UpdateDataObject(value);
                Refresh();
            }
        }
        /// <summary>
        /// Exceptions are logged as warnings and not rethrown. If SetObject or the assignment
        /// fails, _record may already hold the new record while the base grid is empty.
        /// </summary>
        protected virtual void UpdateDataObject(Object obj)
        {
            ELSAVIAObject vobj = obj as ELSAVIAObject;

            if (vobj == null)
            {
                // A non-ELSAVIAObject, including null, clears both the record and the grid.
                _record = null;
                try
                {
                    if (base.SelectedObject != null)
                        base.SelectedObject = null;
                }
                catch (System.Exception ex)
                {
                    ELSAVIAServiceManager.LoggingService.Warn(ex.Message, ex);
                }
                return;
            }
            
            try
            {
                // The old selection is cleared before the new record is assigned.
                if (base.SelectedObject != null)
                    base.SelectedObject = null;
                this._record = new ELSAVIAObjectPropertiesRecord();
                this._record.SetObject(vobj);
                base.SelectedObject = _record;
                Refresh();
            }
            catch (System.Exception ex)
            {
                ELSAVIAServiceManager.LoggingService.Warn(ex.Message, ex);
            }
        }
        /// <summary>
        /// CanOpenData is updated before the base raises its own notification, so handlers see the
        /// new value.
        /// </summary>
        protected override void OnSelectedGridItemChanged(SelectedGridItemChangedEventArgs e)
        {
            if(e.NewSelection.Label == "CANOpen")
            {                                             
                // The cast assumes the "CANOpen" row only exists while a ELSAVIAObjectPropertiesRecord
                // is selected.
                CanOpenData = ((ELSAVIAObjectPropertiesRecord)this.SelectedObject).Obj.CANOpenData;                                       
            }
            else
            {
                CanOpenData = null;
            }
            base.OnSelectedGridItemChanged(e);
        }
		/// <summary>
		/// Each guard below passes to the base unchanged when the edited row is not a spec of the
		/// current record. A spec with no Tag is a plain property. A Tag that is not a
		/// ELSAVIAObjectEvent returns without calling the base, so no PropertyValueChanged is
		/// raised for that row.
		/// </summary>
		protected override void OnPropertyValueChanged(PropertyValueChangedEventArgs e)
		{
			GridItem item = this.SelectedGridItem;
			if (item == null)
			{
				base.OnPropertyValueChanged(e);				
                return;
			}
			if (this.SelectedObject == null)
			{
                base.OnPropertyValueChanged(e);
                return;
			}
			Object obj = this.SelectedObject;            
			if (obj.GetType() != typeof(ELSAVIAObjectPropertiesRecord))
			{
				base.OnPropertyValueChanged(e);				
                return;
			}
            ELSAVIAObjectPropertiesRecord vr = obj as ELSAVIAObjectPropertiesRecord;
            ELSAVIAObject vobj = vr.Obj;

            if (vobj == null)
            {
                base.OnPropertyValueChanged(e);                
                return;
            }
			// Looks up the spec by the row's label, so row labels must match the names in
			// vr.Properties.
			int ii = vr.Properties.IndexOf(item.Label);

			if (ii < 0)
			{
                base.OnPropertyValueChanged(e);                
                return;
			}
			PxPropertySpec spec = vr.Properties[ii];

			if (spec == null)
			{
                base.OnPropertyValueChanged(e);                
                return;
			}
            
			if (spec.Tag == null)
			{
                // Only the "Condition" row is copied back to the object, and it marks the global
                // project as modified.
                if (item.Label == "Condition")
                {
                    vobj.BuildCondition = item.Value.ToString();
                    LORDEZO.Core.ELSAVIAGlobalProject.GlobalProject.Modified = true;
                }                 
				base.OnPropertyValueChanged(e);                
				return;
			}
			ELSAVIAObjectEvent evt = spec.Tag as ELSAVIAObjectEvent;
			if (evt == null)
			{
                return;
			}

			// An unchanged handler name raises no CreateObjectEvent.
			if (string.Compare(evt.Value.ToString(), item.Value.ToString()) == 0)
			{
                base.OnPropertyValueChanged(e);                
                return;
			}
			// The new name is stored on the event first. CreateObjectEvent is raised only when
			// that name is non-empty, so clearing the cell just empties it.
			evt.Value = item.Value.ToString();			
			if (!string.IsNullOrEmpty(evt.Value.ToString()))
			{
				this.RaiseCreateObjectEvent(evt);
				Refresh();
			}
			base.OnPropertyValueChanged(e);
		}

		#region Private event handlers

        private void This_MouseClick(object sender, MouseEventArgs e)
        {                      
        }
        private void This_MouseDoubleClick(object sender, MouseEventArgs e)
        {            
        }

        /// <summary>
        /// Double-clicking an event row selects the existing handler when one is named. Otherwise
        /// it builds a name from the object and event names, for example object "Motor1" and event
        /// "Start" give "Motor1_Start_ev". It then raises CreateObjectEvent and writes the name
        /// back to the record.
        /// </summary>
        private void This_DoubleClick(object sender, EventArgs e)
        {
            GridItem item = this.SelectedGridItem;
            if (item == null)
                return;
            if (this.SelectedObject == null)
                return;

            object obj = this.SelectedObject;

            if(obj.GetType() != typeof(ELSAVIAObjectPropertiesRecord))
                return;
            ELSAVIAObjectPropertiesRecord vr = obj as ELSAVIAObjectPropertiesRecord;
            ELSAVIAObject vobj = vr.Obj;

            if (vobj == null)
                return;
            int ii = vr.Properties.IndexOf(item.Label);

            if (ii < 0)
                return;
            PxPropertySpec spec = vr.Properties[ii];

            if (spec == null)
                return;
            if (spec.Tag == null)   
                return;
            ELSAVIAObjectEvent evt = spec.Tag as ELSAVIAObjectEvent;
            if (evt == null)
                return;

            string es = evt.Value.ToString();

            if (!string.IsNullOrEmpty(es))
            {
                RaiseSelectObjectEvent(es);
                return;
            }
            else 
            {
                evt.Value = vobj.Name + "_" + evt.Name + "_ev";
                this.RaiseCreateObjectEvent(evt);
                // Writes the name back through the record's indexer, so the row shows the
                // generated name after Refresh.
                vr[evt.Name] = evt.Value;
                Refresh();
            }
        }
        #endregion
        #region Events
        /// <summary>
        /// Raised with the handler name taken from the event row.
        /// </summary>
        public event SelectObjectEvent SelectObjectEvent = null;
        private void RaiseSelectObjectEvent(string e)
        {           
            if (this.SelectObjectEvent != null)
            {
                this.SelectObjectEvent(this, e);               
            }                      
        }

        /// <summary>
        /// Raised with the ELSAVIAObjectEvent after its Value has been set to the handler name.
        /// </summary>
        public event CreateObjectEvent CreateObjectEvent = null;
        private void RaiseCreateObjectEvent(ELSAVIAObjectEvent e)
        {
            if (this.CreateObjectEvent != null)
            {
                this.CreateObjectEvent(this, e);
            }
        }        
        #endregion
	}
}
