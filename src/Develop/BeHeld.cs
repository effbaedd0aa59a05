/*
 * Lets a subclass limit who may call its members. In DEBUG builds the constructor keeps an owner,
 * and AssertCaller walks the call stack to the first method outside this object's type chain, then
 * throws unless that method belongs to the owner. The owner can be a namespace name, a Type or an
 * Assembly. In builds without DEBUG the calls to SetOwner and AssertCaller are left out.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using TorsaRen.Extend;

namespace TorsaRen.Develop
{
    public class BeHeld
    {
        private object owner;

        [Conditional("DEBUG")]
        private void SetOwner(object owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The owner is kept through SetOwner, so only DEBUG builds check the callers.
        /// </summary>
        protected BeHeld(object owner)
        {
            SetOwner(owner);
        }

        /// <returns>被其他对象(非本对象)调用</returns>
        private MethodBase FindFirstOutMethod(out MethodBase SelfMB)
        {
            SelfMB = null;
            var st = new StackTrace(true);
            for (int i = 0; i < st.FrameCount; i++)
            {
                StackFrame frame = st.GetFrame(i);
                MethodBase method = frame.GetMethod();
                // Frame 0 is this method. Frames declared by the runtime type or any of its base
                // types count as this object, so SelfMB ends as the outermost such method and the
                // return is the method that called it, or null if every frame is this object's.
                if (GetType() != method.DeclaringType && !GetType().IsSubclassOf(method.DeclaringType))
                {
                    return method;
                }
                // 是本对象
                SelfMB = method;
            }
            return null;
        }

        [Conditional("DEBUG")]
        protected void AssertCaller()
        {
            if (owner == null)
            {
                return;
            }
            MethodBase selfMB;
            MethodBase outMB = FindFirstOutMethod(out selfMB);
            if (selfMB == null || outMB == null)
            {
                return;
            }
            string msg = outMB + " 不可以调用 " + selfMB + "，只有{0}才可以调用";

            if (owner is string)
            {
                var namespaePlease = (string) owner;
                string outNS = outMB.DeclaringType.Namespace;
                // A namespace owner "A.B" accepts callers in A.B or A.B.C, but not in A.BC.
                if (outNS == namespaePlease || outNS.StartsWith(namespaePlease + "."))
                {
                    // 检测通过
                    return;
                }
            }
            else if (owner is Type)
            {
                var ownerType = (Type) owner;
                Type outT = outMB.DeclaringType;
                if (outT == ownerType || outT.IsSubclassOf(ownerType))
                {
                    // 检测通过
                    return;
                }
            }
            else if (owner is Assembly)
            {
                var assembly = (Assembly) owner;
                Assembly outAssembly = outMB.DeclaringType.Assembly;
                if (outAssembly == assembly)
                {
                    // 检测通过
                    return;
                }
            }
            else
            {
                // Any other kind of owner only shows a message and lets the call through.
                ExUI.showInfo("能力有限，目前没想到什么招限制它属于某对象");
                return;
            }
            // A caller outside the owner is refused.
            throw new Exception(string.Format(msg, owner));
        }
    }
}
