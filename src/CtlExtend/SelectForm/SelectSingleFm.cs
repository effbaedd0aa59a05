/*
 * Shows a single-selection dialog over a list of items and returns the picked item through Value,
 * or null if the dialog closes any other way. The constructor stores its arguments and hooks the
 * grid double-click and form-closing handlers, and the grid is bound only in the Load handler. The
 * chosen item is fixed either by a double-click, which sets OK and closes at once, or by the
 * closing handler, which reads the grid's current row when the result is OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using TorsaRen.Framework.Config;
using TorsaRen.Framework.GridBind;

namespace TorsaRen.CtlExtend.SelectForm {
    public partial class SelectSingleFm<T> : SelectBaseFm where T : class {

        private IList<T> values;
        private IConfig config;
        private T oldValue;
        private ColumnProperty[] ColumnProperties;
        private ExGridViewBind<T> GridBind;
        private T value;

        public SelectSingleFm(string title, IList<T> values, IConfig config, T oldValue, params ColumnProperty[] ColumnProperties) {
            InitializeComponent();
            this.Grid.MultiSelect = false;
            this.Grid.ReadOnly = true;
            this.Text = title;
            this.values = values;
            this.config = config;
            this.oldValue = oldValue;
            this.ColumnProperties = ColumnProperties;
            Grid.DoubleClick += GridDoubleClick;
            FormClosing += new FormClosingEventHandler(SelectFm_FormClosing);
            // With an empty list, OK starts disabled, so the only way out is a result other than
            // OK, which leaves Value null.
            this.btOK.Enabled = values.Count > 0;
        }

        private void SelectSingleFm_Load(object sender, EventArgs e) {
            GridBind = new ExGridViewBind<T>(Grid, ColumnProperties);
            GridBind.Binding(values);
            // Moves to the previous choice, so the dialog opens on the caller's current value; with
            // none, or one not in the list, the first row stays current.
            GridBind.PositionTo(oldValue);
            // Form state goes through FormRem under the key "SelectSingleFm" only when a config is
            // given; with a null config this step is skipped.
            if (config != null) {
                new FormRem(this, config, "SelectSingleFm");
            }
        }

        /// <summary>
        /// Null until the dialog has closed with OK, and null again after any cancel.
        /// </summary>
        public T Value {
            get {
                return value;
            }
        }

        private void GridDoubleClick(object sender, EventArgs e) {
            // A double-click on an empty grid does nothing, so Current is never read with no rows.
            if (GridBind.Count > 0) {
                this.DialogResult = DialogResult.OK;
                value = GridBind.Current;
                // The closing handler is unhooked because value and DialogResult are already set
                // here, so Close skips that handler.
                this.FormClosing -= new FormClosingEventHandler(SelectFm_FormClosing);
                this.Close();
            }
        }

        private void SelectFm_FormClosing(object sender, FormClosingEventArgs e) {
            // Any result other than OK clears the selection, including the window's close box.
            if (DialogResult != DialogResult.OK) {
                this.value = null;
                return;
            }
            value = GridBind.Current;
        }
    }
}
