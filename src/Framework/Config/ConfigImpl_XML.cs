/*
 * Keeps section/key string settings in an XML file: a ConfigXML root with a version attribute, one
 * child element per section, and one element per key holding the text in its "value" attribute.
 * With Encode set, section names, keys and values are stored as ExConvertHex hex strings. The
 * Section setter caches the current section element, so reads and writes first select their
 * section through it, and every change is saved to the file at once.
 */
using System.Xml;

namespace TorsaRen.Framework.Config {
  /// <summary>
  /// XML 配置描述
  /// </summary>
  public class ConfigImpl_XML:EmptyConfig {
    private string FileName;
    private const string cRootId="ConfigXML";
    private const string cConfigVersion="1.0.0.0";
    /// <summary>
    /// Prefixed to every section and key element name, so a name made of hex digits never starts an
    /// element name with a digit.
    /// </summary>
    private const string cKeyHead="C_";
    private bool Encode;

    //--------------------------------

    public ConfigImpl_XML(string FileName,bool Encode) {
      this.FileName = FileName;
      TorsaRen.Extend.ExIO.makeReadyDir(FileName);
      this.Encode=Encode;
      initXmlDoc();
    }

    //--------------------------------
    private string section;
    protected string Section {
      get {
        return section;
      }
      set {
        value = cConfig.ArrangeKey(value);
        // The name is compared after cConfig.ArrangeKey, so repeated use of one section skips the
        // lookup.
        if (section == value) {
          return;
        }
        section = value;
        EncodeSection = Encode ? TorsaRen.Extend.ExConvertHex.GetHexStr(section) : section;
        // Only the root's own children are sections; a key of the same name is not one.
        this.xmlSection = xmlRoot[cKeyHead + EncodeSection];
        if (xmlSection == null) {
          xmlSection = xmlDoc.CreateElement(cKeyHead + EncodeSection);
          xmlRoot.AppendChild(xmlSection);
          xmlDoc.Save(FileName);
        }
      }
    }

    //--------------------------------
    private XmlDocument xmlDoc;
    private XmlElement xmlRoot;
    private XmlElement xmlSection;
    private string EncodeSection;
    //--------------------------------
    private void NewXmlDoc() {
      xmlDoc = new XmlDocument();
      XmlDeclaration decl = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
      xmlDoc.AppendChild(decl);
      xmlRoot = xmlDoc.CreateElement(cRootId);
      xmlRoot.SetAttribute("ConfigXmlVersion", cConfigVersion);
      xmlDoc.AppendChild(xmlRoot);
      xmlDoc.Save(FileName);
    }
    private void initXmlDoc() {
      try {
        xmlDoc = new XmlDocument();
        // External resources such as DTDs are not resolved while the file is loaded.
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(FileName);
      } catch (System.Exception e) when (e is System.IO.FileNotFoundException || e is XmlException) {
        // A missing or unparsable file is replaced by a new, empty config; one that cannot be
        // read now (locked, no rights) throws, so its settings are not overwritten.
        NewXmlDoc();
      }
      XmlNodeList Nodes = xmlDoc.GetElementsByTagName(cRootId);
      if (Nodes.Count >= 1) {
        this.xmlRoot = Nodes[0] as XmlElement;
      }
      // A file with no ConfigXML element or with another version is replaced by a new empty
      // document and saved, so its old settings are lost.
      if (xmlRoot == null || xmlRoot.GetAttribute("ConfigXmlVersion") != cConfigVersion) {
        NewXmlDoc();
      }
    }
    //--------------------------------

    public override string ReadString(string Section, string Key) {
      this.Section = Section;
      Key = cConfig.ArrangeKey(Key);
      if (Encode) {
        Key = TorsaRen.Extend.ExConvertHex.GetHexStr(Key);
      }
      // Searches every descendant of the section, not only its children, and uses the first match;
      // with no match, the result is null.
      XmlNodeList Nodes = xmlSection.GetElementsByTagName(cKeyHead + Key);
      if (Nodes.Count >= 1) {
        string tmp = (Nodes[0] as XmlElement).GetAttribute("value");
        if (!Encode) {
          return tmp;
        }
        return TorsaRen.Extend.ExConvertHex.HexStrToString(tmp);
      } else {
        return null;
      }
    }

    public override bool WriteString(string Section, string Key, string Value) {
      this.Section = Section;
      Key = cConfig.ArrangeKey(Key);
      // A value that cConfig.CheckValue rejects is not stored, and false is returned.
      if (!cConfig.CheckValue(Value)) {
        return false;
      }
      if (Encode) {
        Key = TorsaRen.Extend.ExConvertHex.GetHexStr(Key);
        Value = TorsaRen.Extend.ExConvertHex.GetHexStr(Value);
      }
      XmlNodeList Nodes = xmlSection.GetElementsByTagName(cKeyHead + Key);
      XmlElement XmlElementObj = null;
      if (Nodes.Count >= 1) {
        XmlElementObj = Nodes[0] as XmlElement;
      }
      if (XmlElementObj == null) {
        XmlElementObj = xmlDoc.CreateElement(cKeyHead + Key);
        XmlElementObj.SetAttribute("value", Value);
        xmlSection.AppendChild(XmlElementObj);
        xmlDoc.Save(FileName);
      } else {
        // The file is written only when the stored value changes.
        if (XmlElementObj.GetAttribute("value") != Value) {
          XmlElementObj.SetAttribute("value", Value);
          xmlDoc.Save(FileName);
        }
      }
      return true;
    }
  }
}
