/*
 * A condition control for a yes/no field. Its combo box offers Invalid, True and False, and the
 * WhereAtom property turns the selection plus BindProperty into a WhereAtomBoolean and back. Value
 * is the untyped entry point, and it accepts only boolean atoms.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace TorsaRen.Framework.CommWhere
{
    public partial class WhereBoolean : WhereControlBase, IWhereControl
    {
        public WhereBoolean()
        {
            InitializeComponent();
            // The Invalid item has empty text, so a blank choice stays selectable.
            this.cbCompare.Items.Add(new ObneVan.Extend.SGKeyValuePair<eBooleanCompare, string>(eBooleanCompare.Invalid, ""));
            this.cbCompare.Items.Add(new ObneVan.Extend.SGKeyValuePair<eBooleanCompare, string>(eBooleanCompare.True, "是"));
            this.cbCompare.Items.Add(new ObneVan.Extend.SGKeyValuePair<eBooleanCompare, string>(eBooleanCompare.False, "不是"));
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public WhereAtomBoolean WhereAtom
        {
            get
            {
                // Each read builds a new atom, and no selection gives Invalid.
                WhereAtomBoolean atom = new WhereAtomBoolean();
                if (cbCompare.SelectedItem == null)
                {
                    atom.Compare = eBooleanCompare.Invalid;
                }
                else
                {
                    atom.Compare = ((ObneVan.Extend.SGKeyValuePair<eBooleanCompare, string>) (cbCompare.SelectedItem)).Key;
                }
                atom.Bind = BindProperty;
                return atom;
            }
            set
            {
                if (value == null)
                {
                    // A null atom clears the selection and leaves BindProperty unchanged.
                    cbCompare.SelectedIndex = -1;
                    return;
                }
                // If no item matches Compare, the previous selection stays, but Bind is still
                // copied.
                foreach (ObneVan.Extend.SGKeyValuePair<eBooleanCompare, string> item in cbCompare.Items)
                {
                    if (item.Key == value.Compare)
                    {
                        cbCompare.SelectedItem = item;
                        break;
                    }
                }
                BindProperty = value.Bind;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public WhereAtom Value
        {
            get
            {
                return this.WhereAtom;
            }
            set
            {
                // Null or any other atom type clears the selection, just as a null WhereAtom does.
                if (value is WhereAtomBoolean)
                {
                    this.WhereAtom = value as WhereAtomBoolean;
                }
                else
                {
                    this.WhereAtom = null;
                }
            }
        }
    }
}
