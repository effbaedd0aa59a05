/*
 * Converts an object of one class into another by XML-serializing it as S and deserializing the
 * same bytes as T, so members are matched by their XML names. A null source gives null. When
 * ExDbg.IsAttached is true, both objects are serialized again to text, and if the two texts
 * differ, both are shown through ExUI.showErrInfo.
 */
using System;
using System.Text;
using TorsaRen.Extend;

namespace TorsaRen.Develop {
  public static class ExWS {
    /// <summary>
    /// 对象的WebService转换
    /// </summary>
    public static T WSConver<S, T>(S s)
      where S:class
      where T:class {
      if (s == null) {
        return null;
      }
      System.Xml.Serialization.XmlSerializer XMLSerializeS =
        new System.Xml.Serialization.XmlSerializer(typeof(S));
      System.Xml.Serialization.XmlSerializer XMLSerializeT =
        new System.Xml.Serialization.XmlSerializer(typeof(T));
      System.IO.MemoryStream ms=new System.IO.MemoryStream();
      XMLSerializeS.Serialize(ms, s);
      // Rewinds the stream written above; without this, Deserialize would start reading at its
      // end.
      ms.Seek(0, System.IO.SeekOrigin.Begin);
      T result=XMLSerializeT.Deserialize(ms) as T;

      if (ExDbg.IsAttached) {
        System.Text.StringBuilder sb1 = new System.Text.StringBuilder();
        System.IO.StringWriter sw1 = new System.IO.StringWriter(sb1);
        System.Text.StringBuilder sb2 = new System.Text.StringBuilder();
        System.IO.StringWriter sw2 = new System.IO.StringWriter(sb2);
        XMLSerializeS.Serialize(sw1, s);
        XMLSerializeT.Serialize(sw2, result);

        sw1.Close();
        sw2.Close();
        if (sb1.ToString() != sb2.ToString()) {
          ExUI.showErrInfo("类型转换错误，源： " + System.Environment.NewLine + sb1.ToString());
          ExUI.showErrInfo("类型转换错误，转换后： " + System.Environment.NewLine + sb2.ToString());
        }
      }

      return result;
    }
  }
}
