using System;
using System.Reflection.Emit;

namespace TorsaRen.ObneVan.Framework.DynamicProxy
{
    /// <summary>
    /// ClassA has a read-only property and a five-argument method, and both return an empty string;
    /// TestCreate passes an instance of it to TypeTemplate.Create.
    /// </summary>
    public class ClassA
    {
        public String A
        {
            get { return String.Empty; }
        }
        public string B(
         object a,
         object b,
         object c,
         object d,
         object e)
        {
            return String.Empty;
        }
    }
    public  class TypeTemplateTest
    {
        public void TestCreate()
        {
            ClassA r = new ClassA();
            TypeTemplate.Create<TInterface,ClassA>(r);
        }
    }
}
