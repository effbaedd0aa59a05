/*
 * Generic event argument that carries one settable Value of type T.
 */
using System;

namespace TorsaRen.Extend {
    #region 常用参数定义
    public class EventArgs<T> : EventArgs {
        public EventArgs() { }
        public EventArgs(T t) { Value = t; }
        public T Value { get; set; }
    }
    #endregion
}
