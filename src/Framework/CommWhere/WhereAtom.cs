/*
 * Collects query conditions into a list keyed by their Bind name, gathers them from the condition
 * controls in a container, and turns them into a string and back. Add skips null and disabled
 * atoms and rejects an empty or repeated Bind, and both constructors and GetFromControl go through
 * it. ListToString writes each enabled atom as its runtime type name, a space and its XML, then
 * joins the pieces with ExBuildStrListWithSplt; StringToList reverses this. Clone and ReplaceBind
 * reuse that round trip to build copies separate from the input. The two argument classes carry a
 * WhereList or an exception to event handlers.
 */
using System;
using System.Windows.Forms;
using TorsaRen.Extend;
using System.Collections.Generic;
using System.Xml.Serialization;

using System.IO;
using TorsaRen.ObneVan.Extend;

namespace TorsaRen.Framework.CommWhere {
    #region 参数赋值 参数名称 表格的元数据
    #region 常用参数定义

    /// <summary>
    /// Carries the WhereList passed to the Query, EvtGetRemWhere and EvtAfterLoadRemWhere handlers.
    /// </summary>
    public class WhereEventArgs : EventArgs<WhereList> {

    }
    #endregion

    public class QueryExceptionEventArgs : EventArgs<Exception> {

    }

    /// <summary>
    /// WhereAtom的容器，聚集WhereAtom，并提供一些方法
    /// </summary>
    public class WhereList : List<WhereAtom> {
        public WhereList() { }

        /// <summary>
        /// Each element goes through this class's Add, so null or disabled atoms are dropped and a
        /// repeated Bind throws.
        /// </summary>
        public WhereList(params WhereAtom[] where) {
            if (where != null && where.Length > 0) {
                foreach (WhereAtom atom in where) {
                    this.Add(atom);
                }
            }
        }

        public WhereList(IList<WhereAtom> where) {
            if (where != null && where.Count > 0) {
                foreach (WhereAtom atom in where) {
                    this.Add(atom);
                }
            }
        }

        /// <summary>
        /// This hides List.Add only for calls made through a WhereList reference; calls through
        /// IList&lt;WhereAtom&gt; or List&lt;WhereAtom&gt; reach the base Add and skip these
        /// checks.
        /// </summary>
        public void Add(WhereAtom atom) {
            if (atom == null || !atom.Enabled) {
                return;
            }

            // The trimmed Bind is written back onto the caller's atom, so " Code" and "Code" count
            // as the same key.
            atom.Bind = atom.Bind.SafeTrim();

            if (String.IsNullOrEmpty(atom.Bind)) {
                throw new Exception("必须指定Bind属性,通常是界面上的控件没有设置BindProperty");
            }

            // Exist is a linear scan, so each Add costs time in proportion to the current count.
            if (Exist(atom.Bind)) {
                throw new Exception("Bind属性（实体类的属性名）不可以重复：" + atom.Bind);
            }
            base.Add(atom);
        }

        public bool Exist(string bind) {
            foreach (WhereAtom atom in this) {
                if (bind == atom.Bind) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first atom whose Bind matches by exact, case-sensitive string equality, or
        /// null when none does.
        /// </summary>
        public WhereAtom this[string bind] {
            get {
                for (int i = 0; i < this.Count; i++) {
                    if (this[i].Bind == bind) {
                        return (this)[i];
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Removes only the first match and reports whether one was found.
        /// </summary>
        public bool Remove(string bind) {
            for (int i = 0; i < this.Count; i++) {
                if (this[i].Bind == bind) {
                    this.RemoveAt(i);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 参数必须是Control，取其条件
        /// </summary>
        public static WhereList GetFromControl(object obj) {
            if (obj is Control) {
                // The cast gives the argument the static type Control, so this picks the Control
                // overload instead of calling itself.
                return GetFromControl(obj as Control);
            }
            throw new Exception("参数必须是Control");
        }

        /// <summary>
        /// 从控件向上找到第一个含有子控件的容器，收集其中各条件控件的条件
        /// </summary>
        public static WhereList GetFromControl(Control ctl) {
            // A control with no children, such as a single condition box, is replaced by its
            // nearest ancestor that has children; reaching the top with none gives null.
            while (ctl != null && ctl.Controls.Count == 0) {
                ctl = ctl.Parent;
            }
            if (ctl == null) { return null; }
            WhereList ret = new WhereList();
            // Only direct children are scanned, so condition controls inside a nested panel are
            // not collected; a repeated Bind among them makes Add throw.
            foreach (Control subctl in ctl.Controls) {
                if (subctl is IWhereControl) {
                    WhereAtom atom = (subctl as IWhereControl).Value;
                    if (atom != null && !String.IsNullOrEmpty(atom.Bind)) {
                        ret.Add(atom);
                    }
                }
            }
            return ret;
        }

        public static IList<WhereAtom> ReplaceBind(IList<WhereAtom> where, params SGKeyValuePair<string, string>[] binds) {
            if (where == null) {
                return where;
            }
            // A key repeated in binds makes Dictionary.Add throw before anything is renamed.
            Dictionary<string, string> rep = new Dictionary<string, string>();
            foreach (SGKeyValuePair<string, string> item in binds) {
                rep.Add(item.Key, item.Value);
            }
            // Renaming happens on a serialized copy, so the input list is untouched and its
            // disabled atoms are left out. With binds ("Name", "CustName"), an atom bound to
            // "Name" comes back bound to "CustName" and the others keep their Bind.
            IList<WhereAtom> ret = WhereList.StringToList(WhereList.ListToString(where));
            foreach (WhereAtom item in ret) {
                if (rep.ContainsKey(item.Bind)) {
                    item.Bind = rep[item.Bind];
                }
            }

            return ret;
        }

        public static IList<WhereAtom> Clone(IList<WhereAtom> where) {
            if (where == null) {
                return where;
            }
            // The copy is a List<WhereAtom>, not a WhereList, and holds only the enabled atoms.
            return WhereList.StringToList(WhereList.ListToString(where));
        }

        #region interface 序列化
        public static string ListToString(IList<WhereAtom> where) {
            // Null and empty input both give the empty string.
            if (where == null || where.Count == 0) {
                return "";
            }
            IList<string> lst = new List<string>();
            foreach (WhereAtom item in where) {
                if (!item.Enabled) {
                    continue;
                }
                lst.Add(GetValueStr(item));
            }
            // StringToList must build the splitter with the same separator and flag, or the pieces
            // will not split back apart.
            ExBuildStrListWithSplt o = new ExBuildStrListWithSplt('X', true);
            return o.ListToStr(lst);
        }


        public static IList<WhereAtom> StringToList(string value) {
            ExBuildStrListWithSplt o = new ExBuildStrListWithSplt('X', true);
            IList<string> lst = o.StrToList(value);
            List<WhereAtom> ret = new List<WhereAtom>();
            if (lst != null && lst.Count > 0) {
                foreach (string item in lst) {
                    WhereAtom where = GetWhereAtom(item);
                    // Pieces whose type cannot be resolved, and atoms that come back disabled, are
                    // skipped.
                    if (where == null || !where.Enabled) {
                        continue;
                    }
                    ret.Add(where);
                }
            }
            return ret;
        }

        private static string GetValueStr(WhereAtom value) {
            // The runtime type is used so a subclass is written with its own members and can be
            // rebuilt as that subclass; the space separates the name from the XML.
            string strType = value.GetType().FullName + " ";
            XmlSerializer o = new XmlSerializer(value.GetType());
            MemoryStream ms = new MemoryStream();
            o.Serialize(ms, value);
            // The stream is rewound so the reader starts at the first serialized byte.
            ms.Position = 0;
            StreamReader sr = new StreamReader(ms);
            strType += sr.ReadToEnd();
            return strType;
        }

        private static WhereAtom GetWhereAtom(string strValue) {
            // Cut separates the type name in front of the space from the XML that follows.
            string strType = ExString.Cut(ref strValue, " ");
            // Type.GetType with a full name and no assembly name only finds types in the calling
            // assembly or mscorlib; otherwise it yields null and the piece is dropped.
            System.Type type = System.Type.GetType(strType);
            if (type == null || !typeof(WhereAtom).IsAssignableFrom(type)) {
                return null;
            }
            XmlSerializer xs = new XmlSerializer(type);
            object t = xs.Deserialize(new StringReader(strValue));
            return t as WhereAtom;

        }
        #endregion

    }



    #endregion
}
