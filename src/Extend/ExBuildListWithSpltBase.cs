using System.Collections.Generic;
using System.Text;

namespace TorsaRen.Extend {
  /// <summary>
  /// Joins a list into one string with a splitter and splits it back; subclasses say how one item
  /// becomes text (Encode) and back (Decode). An encoded item must not contain the splitter.
  /// </summary>
  public abstract class ExBuildListWithSpltBase<T> {
    protected char Spliter;

    protected ExBuildListWithSpltBase(char Spliter) {
      this.Spliter = Spliter;
    }

    protected abstract string Encode(T value);

    protected abstract T Decode(string value);

    //-------------------------------------------------------
    /// <summary>
    /// A null or empty list gives "".
    /// </summary>
    public string ListToStr(IList<T> list) {
      StringBuilder SB = new StringBuilder();
      if (list != null) {
        for (int i = 0; i < list.Count; i++) {
          if (i > 0) {
            SB.Append(Spliter);
          }
          SB.Append(Encode(list[i]));
        }
      }
      return SB.ToString();
    }

    //-------------------------------------------------------
    /// <summary>
    /// A null or empty string gives an empty list.
    /// </summary>
    public IList<T> StrToList(string value) {
      IList<T> result = new List<T>();
      if (string.IsNullOrEmpty(value)) {
        return result;
      }
      foreach (string item in value.Split(Spliter)) {
        result.Add(Decode(item));
      }
      return result;
    }
  }
}
