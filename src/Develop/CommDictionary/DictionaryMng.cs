using System;
using System.Collections.Generic;
using TorsaRen.Framework.CommWhere;
using TorsaRen.Extend;

namespace TorsaRen.Develop.CommDictionary
{
    /// <summary>
    /// Manages the dictionary definitions (depicts) through IDictionaryDAC and hands out a
    /// DictionaryNodeMng for each one. Whether the user is a developer and which modules exist
    /// come from the creator; a non-developer sees and changes only User dictionaries.
    /// </summary>
    public class DictionaryMng : IDictionaryMng
    {
        protected IDictionaryDAC DAC;
        protected IDictionaryNodeDAC NodeDAC;

        public DictionaryMng(IDictionaryDAC DAC, IDictionaryNodeDAC nodeDAC, bool isDeveloper, IList<string> moduleList)
        {
            this.DAC = DAC;
            this.NodeDAC = nodeDAC;
            IsDeveloper = isDeveloper;
            ModuleList = moduleList;
        }

        public bool IsDeveloper { get; private set; }

        public IList<string> ModuleList { get; private set; }

        public IDictionaryNodeMng GetNodeMng(DictionaryDepict depict)
        {
            return new DictionaryNodeMng(NodeDAC, depict);
        }

        public DictionaryDepict GetEntity(long id)
        {
            return DAC.GetDepict(id);
        }

        public IList<DictionaryDepict> GetCollect()
        {
            if (IsDeveloper)
            {
                return DAC.Query();
            }
            return DAC.Query(new WhereAtomInt("Nature", (long)eDictNature.User));
        }

        /// <summary>
        /// Only new depicts (Id 0) that CanAdd accepts are stored; the stored copy is returned.
        /// </summary>
        public DictionaryDepict Add(DictionaryDepict depict)
        {
            if (depict.Id != 0)
            {
                throw new Exception("新增值的Id必须是0");
            }
            string errorInfo;
            if (!CanAdd(depict, out errorInfo))
            {
                throw new Exception("程序错误,用无效的数据调用Add方法:" + errorInfo);
            }
            depict = depict.Clone();
            DAC.AddDepict(depict);
            return depict;
        }

        public DictionaryDepict Update(DictionaryDepict depict)
        {
            if (depict.Id == 0)
            {
                throw new Exception("Update值的Id必须有效");
            }
            string errorInfo;
            if (!CanUpdate(depict, out errorInfo))
            {
                throw new Exception("程序错误,用无效的数据调用Update方法:" + errorInfo);
            }
            depict = depict.Clone();
            DAC.UpdateDepict(depict);
            return depict;
        }

        public void Delete(DictionaryDepict depict)
        {
            if (depict.Id == 0)
            {
                throw new Exception("Delete值的Id必须有效");
            }
            if (!IsDeveloper && depict.Nature != eDictNature.User)
            {
                throw new Exception("非开发人员不可以维护系统的数据");
            }
            DAC.DeleteDepict(depict);
        }

        /// <summary>
        /// Trims Kind and KindDescription in place; both are required, as are a nature and a
        /// structure, and a module for User dictionaries. Non-developers may only touch User
        /// dictionaries.
        /// </summary>
        private bool CheckDepict(DictionaryDepict depict, out string errorInfo)
        {
            depict.Kind = depict.Kind.SafeTrim();
            depict.KindDescription = depict.KindDescription.SafeTrim();
            errorInfo = "";
            if (depict.Nature == eDictNature.Invalid || depict.Structure == eDictStructure.Invalid)
            {
                errorInfo = "字典必须设置'字典性质'和'数据结构'";
            }
            else if (!IsDeveloper && depict.Nature != eDictNature.User)
            {
                errorInfo = "非开发人员只能维护用户自定义的字典";
            }
            else if (string.IsNullOrEmpty(depict.Kind) || string.IsNullOrEmpty(depict.KindDescription))
            {
                errorInfo = "字典必须设置'类别标识'和'类别名称'";
            }
            else if (depict.Nature == eDictNature.User && string.IsNullOrEmpty(depict.Module))
            {
                errorInfo = "用户自定义的字典必须设置'功能模块'";
            }
            return errorInfo == "";
        }

        /// <summary>
        /// Kind and KindDescription must each be unique; the depict's own record is no clash.
        /// </summary>
        private bool CheckUnique(DictionaryDepict depict, out string errorInfo)
        {
            errorInfo = "";
            foreach (DictionaryDepict it in DAC.Query(new WhereAtomString("Kind", depict.Kind)))
            {
                if (it.Id != depict.Id)
                {
                    errorInfo = "'类别标识'与已有数据重复：" + it.KindDescription + "(" + it.Kind + ")";
                    return false;
                }
            }
            foreach (DictionaryDepict it in DAC.Query(new WhereAtomString("KindDescription", depict.KindDescription)))
            {
                if (it.Id != depict.Id)
                {
                    errorInfo = "'类别名称'与已有数据重复：" + it.KindDescription + "(" + it.Kind + ")";
                    return false;
                }
            }
            return true;
        }

        public bool CanAdd(DictionaryDepict depict, out string errorInfo)
        {
            return CheckDepict(depict, out errorInfo) && CheckUnique(depict, out errorInfo);
        }

        public bool CanUpdate(DictionaryDepict depict, out string errorInfo)
        {
            return CheckDepict(depict, out errorInfo) && CheckUnique(depict, out errorInfo);
        }
    }
}
