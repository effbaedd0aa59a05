/*
 * Runs the stored delegate with the given arguments on the form's UI thread through
 * Control.Invoke, which waits for it to finish and returns its result.
 */
using System;
using System.Windows.Forms;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 异步刷新From
    /// </summary>
    public class AsynchronousRenewForm :IAsynchronousRenewForm 
    {
        private Form fm;
        private Delegate method;
        public AsynchronousRenewForm(Form fm, Delegate method)
        {
            this.method = method;
            this.fm = fm;
            
        }

        public object AsynchronousRenew(params object[] args)
        {
            return fm.Invoke(method, args);
        }
    }
}
