/*
 * Stores, for each object, the key text it held when first seen, then writes the translation of
 * each key through Locale's indexer. Register walks the form's controls, context menus, tool strip
 * items with their drop-downs, and list view columns; Translate applies every stored key. Because
 * the keys are kept, a text that is already translated can be translated again into another
 * culture even though it no longer starts with the prefix.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Velrazo.Core.Globalization;

namespace Velrazo.Globalization
{
    /// <summary>
    /// Translates the texts of a form (or user control) through Locale. Every text and tool tip
    /// that starts with "@_" is kept as its key; the texts are translated when the form's handle
    /// is created and again at every CultureChanged of Locale.
    /// </summary>
    public class LocaleMng : Component
    {
        private Control _form;
        private readonly Dictionary<object, string> _texts = new Dictionary<object, string>();
        private readonly Dictionary<ToolStripItem, string> _toolTips = new Dictionary<ToolStripItem, string>();

        public LocaleMng()
        {
            // The handler sits on the shared Locale instance; Dispose removes it, or the singleton
            // would keep this component referenced and keep calling it.
            Locale.Instance.CultureChanged += Locale_CultureChanged;
        }

        /// <summary>
        /// The form whose controls are translated.
        /// </summary>
        public Control Form
        {
            get { return _form; }
            set
            {
                // The previous form's handler is removed so a replaced form no longer triggers
                // translations.
                if (_form != null)
                    _form.HandleCreated -= Form_HandleCreated;
                _form = value;
                if (_form != null)
                {
                    _form.HandleCreated += Form_HandleCreated;
                    // HandleCreated will not fire for a handle that already exists, so the texts
                    // are translated now.
                    if (_form.IsHandleCreated)
                        UpdateTexts();
                }
            }
        }

        /// <summary>
        /// Adds a control, menu item or column that is not reached from the form (or that got new
        /// items) and translates it.
        /// </summary>
        public void AddControl(object control)
        {
            Register(control);
            Translate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Locale.Instance.CultureChanged -= Locale_CultureChanged;
                // Setting Form to null unhooks HandleCreated from the form.
                Form = null;
            }
            base.Dispose(disposing);
        }

        private void Form_HandleCreated(object sender, EventArgs e)
        {
            UpdateTexts();
        }

        private void Locale_CultureChanged(object sender, LocaleEventArgs e)
        {
            UpdateTexts();
        }

        private void UpdateTexts()
        {
            // The whole tree is walked again each time, so controls added since the last pass are
            // picked up; objects already known keep their first key.
            if (_form != null)
                Register(_form);
            Translate();
        }

        private void Register(object item)
        {
            if (item is Control control)
            {
                AddKey(control, control.Text);
                // A ContextMenuStrip is itself a ToolStrip control, so it goes through the Control
                // branch and its items are walked by the ToolStrip step.
                if (control.ContextMenuStrip != null)
                    Register(control.ContextMenuStrip);
                if (control is ToolStrip toolStrip)
                {
                    foreach (ToolStripItem child in toolStrip.Items)
                        Register(child);
                }
                if (control is ListView listView)
                {
                    foreach (ColumnHeader column in listView.Columns)
                        Register(column);
                }
                foreach (Control child in control.Controls)
                    Register(child);
            }
            else if (item is ToolStripItem toolStripItem)
            {
                AddKey(toolStripItem, toolStripItem.Text);
                // Tool tips get their own dictionary, since an item can carry a key in its text,
                // its tool tip, or both.
                if (!_toolTips.ContainsKey(toolStripItem) && IsKey(toolStripItem.ToolTipText))
                    _toolTips.Add(toolStripItem, toolStripItem.ToolTipText);
                if (toolStripItem is ToolStripDropDownItem dropDownItem)
                {
                    foreach (ToolStripItem child in dropDownItem.DropDownItems)
                        Register(child);
                }
            }
            else if (item is ColumnHeader column)
            {
                AddKey(column, column.Text);
            }
        }

        private void AddKey(object item, string text)
        {
            // Only the first text seen is stored: a button whose Text was the key "@_Save" keeps
            // that key after its Text becomes the translation, which no longer passes IsKey.
            if (!_texts.ContainsKey(item) && IsKey(text))
                _texts.Add(item, text);
        }

        private static bool IsKey(string text)
        {
            return text != null && text.StartsWith(Locale.KeyPrefix);
        }

        private void Translate()
        {
            Locale locale = Locale.Instance;
            foreach (KeyValuePair<object, string> entry in _texts)
            {
                string text = locale[entry.Value];
                if (entry.Key is Control control)
                    control.Text = text;
                else if (entry.Key is ToolStripItem toolStripItem)
                    toolStripItem.Text = text;
                else if (entry.Key is ColumnHeader column)
                    column.Text = text;
            }
            foreach (KeyValuePair<ToolStripItem, string> entry in _toolTips)
                entry.Key.ToolTipText = locale[entry.Value];
        }
    }
}
