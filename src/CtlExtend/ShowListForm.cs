/*
 * Shows a list in a modal, read-only grid dialog. ShowList binds the list itself, so the grid's
 * columns come from the items' public properties. ShowValueList first wraps each item in CString,
 * so the grid shows a single Value column holding the item text. Each helper builds the form, sets
 * the caption, waits for the dialog to close and disposes it.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using TorsaRen.Extend;

namespace TorsaRen.CtlExtend
{
    public partial class ShowListForm : Form
    {
        /// <summary>
        /// Wraps a string so the bound grid has a property to build a column from; a bare string
        /// would only expose its Length.
        /// </summary>
        internal class CString
        { 
            private string value;

            public CString(string value)
            {
                this.value = value;
            }

            public string Value
            {
                get { return this.value; }
            }
        }

        internal class CStringList : List<CString> 
        {
            public CStringList(IList<string> list)
            {
                foreach (string item in list)
                {
                    this.Add(new CString(item));
                }
            }

            public CStringList(IList list)
            {
                foreach (var item in list)
                {
                    // Non-generic items are turned into text with ToStr before wrapping.
                    this.Add(new CString(item.ToStr()));
                }
            }
        }

        public ShowListForm()
        {
            this.InitializeComponent();
        }

        public static void ShowValueList(IList<string> list, string title)
        {
            ShowListForm Fm = new ShowListForm();
            Fm.dataGridView1.DataSource = new CStringList(list);
            Fm.Text = title;
            // ShowDialog blocks until the user closes the dialog, and only then is the form
            // disposed.
            Fm.ShowDialog();
            Fm.Dispose();
        }

        public static void ShowValueList(IList list, string title)
        {
            ShowListForm Fm = new ShowListForm();
            Fm.dataGridView1.DataSource = new CStringList(list);
            Fm.Text = title;
            Fm.ShowDialog();
            Fm.Dispose();
        }

        public static void ShowList(IList<string> list, string title)
        {
            ShowListForm Fm = new ShowListForm();
            Fm.dataGridView1.DataSource = list;
            Fm.Text = title;
            Fm.ShowDialog();
            Fm.Dispose();
        }

        public static void ShowList(IList list, string title)
        {
            ShowListForm Fm = new ShowListForm();
            Fm.dataGridView1.DataSource = list;
            Fm.Text = title;
            Fm.ShowDialog();
            Fm.Dispose();
        }
    }
}
