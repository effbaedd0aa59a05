/*
 * Supplies the string encode and decode hooks of ExBuildListWithSpltBase: with EncodeStr set, each
 * item goes through ExConvertHex to a hex string and back; otherwise items pass through unchanged.
 */
namespace TorsaRen.Extend {
  public class ExBuildStrListWithSplt:ExBuildListWithSpltBase<string> {
    protected bool EncodeStr;

    public ExBuildStrListWithSplt(char Spliter,bool EncodeStr)
    : base(Spliter) {
      this.EncodeStr=EncodeStr;
    }

    //-------------------------------------------------------
    protected override string Encode(string s) {
      if(!EncodeStr){
        return s;
      }
      return ExConvertHex.GetHexStr(s);
    }

    //-------------------------------------------------------
    protected override string Decode(string Value) {
      if(!EncodeStr){
        return Value;
      }
      return ExConvertHex.HexStrToString(Value);
    }

  }
}
