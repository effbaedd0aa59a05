using System.Collections.Generic;
using TorsaRen.Framework.Config;
using TorsaRen.Framework.GridBind;

namespace TorsaRen.CtlExtend.SelectForm {
    /// <summary>
    /// 多项选择: each value is a row with a check box; oldValues start checked.
    /// </summary>
    public class SelectMultiFm<T> : SelectBaseFm where T : class {
        private MultiSelectList<T> list;
        private IConfig config;

        public SelectMultiFm(string title, IList<T> values, IConfig config, IList<T> oldValues) {
            this.Text = title;
            this.config = config;
            list = new MultiSelectList<T>(values, oldValues);
            Load += SelectMultiFm_Load;
        }

        /// <summary>
        /// Binds once the window exists, since the grid's columns are made again then.
        /// </summary>
        private void SelectMultiFm_Load(object sender, System.EventArgs e) {
            new ExGridViewBind<CheckSelectEty<T>>(Grid, list.GetColumnPropertis()).Binding(list);
            if (config != null) {
                new FormRem(this, config, "SelectMultiFm");
            }
        }

        /// <summary>
        /// The checked values, in row order.
        /// </summary>
        public IList<T> GetSelectEties() {
            Grid.EndEdit();
            return list.GetSelected();
        }
    }
}
