/*
 * Declares an empty sample class whose only member is a constructor that does nothing.
 */
using System.Windows.Forms;
using TorsaRen.Extend;
using TorsaRen.Framework.GridBind;

namespace TorsaRen.Develop.Sample
{
    public class Note
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public Note()
        {

        }
 
    }
 
}
