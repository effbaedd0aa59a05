/*
 * String helpers that handle null without throwing where they can: trimming, padding, joining and
 * splitting on a character, replacing a trailing marker, clamped substrings, and cutting a leading
 * piece off a string held by reference.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace TorsaRen.Extend {
  public static class ExString {
    //-------------------------------------------------------
    public static bool IsNullOrEmpty(this string S) {
      return string.IsNullOrEmpty(S);
    }

    //-------------------------------------------------------
    public static string SafeTrim(this string S) {
      if (S == null) {
        return null;
      } else {
        return S.Trim();
      }
    }

    //-------------------------------------------------------
    public static bool IsValuable(string S) {
      return !string.IsNullOrEmpty(ExString.SafeTrim(S));
    }

    //-------------------------------------------------------
    public static string ToUniformString(object Value,short Len,char C) {
      // Pads on the left with C and keeps the last Len characters: 42 with Len 5 and '0' gives
      // "00042", while "1234567" gives "34567"; null gives Len copies of C.
      if (Value==null) {
        return new string(C,Len);
      }
      string S=new string(C,Len)+Value.ToString();
      return S.Substring(S.Length-Len);
    }

    //-------------------------------------------------------
    public static string ListToString(System.Collections.IList list, char splitter) {
      // An empty list gives null, not an empty string.
      if (list.Count == 0) {
        return null;
      }
      StringBuilder SB = new StringBuilder();
      for (int i = 0; i < list.Count - 1; i++) {
        SB.Append(list[i]).Append(splitter);
      }
      SB.Append(list[list.Count - 1]);
      return SB.ToString();
    }

    //-------------------------------------------------------
    public static IList<string> StringToList(string value, char splitter) {
      string[] S=value.Split(splitter);
      IList<string> result=new List<string>();
      for (int i = 0; i < S.Length; i++) {
        result.Add(S[i]);
      }
      return result;
    }

    //-------------------------------------------------------
    public static string replaceLast(string S, string AttachMark, string splicer) {
      int len = S.LastIndexOf(AttachMark);
      if (len >= 0) {
        // Keeps the text before the last AttachMark, then adds the mark and splicer: "a.b.c" with
        // "." and "x" gives "a.b.x"; with no mark present, both are appended.
        return S.Substring(0,len)+AttachMark+splicer;
      } else {
        return S + AttachMark + splicer;
      }
    }

    public static string replaceLastUniform(string S, string AttachMark, string splicer) {
      AttachMark = (AttachMark == null) ? "" : AttachMark;
      // Replaces only a tail made of AttachMark plus splicer.Length characters: "file_01" with "_"
      // and "02" gives len 4, finds "_" there and returns "file_02"; "file" fails the test and
      // becomes "file_02" by appending.
      int len = S.Length - AttachMark.Length-splicer.Length;
      if (len < 0 || S.Substring(len, AttachMark.Length) != AttachMark) {
        return S + AttachMark + splicer;
      } else {
        return S.Substring(0,len) + AttachMark + splicer;
      }
    }

    //-------------------------------------------------------
    public static string SafeSubstring(string S, int startIndex) {
      return SafeSubstring(S, startIndex, S == null ? 0 : S.Length);
    }

    //-------------------------------------------------------
    public static string SafeSubstring(this string S, int startIndex, int length) {
      // Clamps instead of throwing: null counts as empty, a negative start becomes 0, a start past
      // the end or a negative length gives "", and a length past the end stops at the end.
      if (S == null) {
        S = "";
      }
      if (startIndex < 0) {
        startIndex = 0;
      }
      if (startIndex >= S.Length) {
        return "";
      }
      if (length < 0) {
        return "";
      }
      if ((startIndex + length) > S.Length) {
        return S.Substring(startIndex);
      } else {
        return S.Substring(startIndex, length);
      }
    }

    //-------------------------------------------------------
    public static void StringListToUpper(IList<string> value) {
      for (int i = 0; i < value.Count; i++) {
        value[i] = value[i].ToUpper();
      }
    }

    public static void StringListToLower(IList<string> value) {
      for (int i = 0; i < value.Count; i++) {
        value[i] = value[i].ToLower();
      }
    }

    public static string Cut(ref string S, int Len) {
      // Takes up to Len leading characters and leaves the rest in S: "abcdef" with 2 returns "ab"
      // and leaves "cdef"; a null S becomes "".
      string result=SafeSubstring(S, 0, Len);
      S = SafeSubstring(S, result.Length);
      return result;
    }

    public static string WSStringToWinString(string S) {
      if (string.IsNullOrEmpty(S)) {
        return S;
      }
      // Removes every CR, then turns each LF into CRLF, so "a\r\nb" comes back unchanged and a
      // lone CR is dropped.
      return S.Replace("\r", "").Replace("\n", "\r\n");
    }

    public static string Cut(ref string strValue, string p) {
      // Returns the text before the first p and leaves the text after it: "k=v;rest" with ";"
      // returns "k=v" and leaves "rest". When the string is null, empty or lacks p, the whole
      // string is returned and strValue becomes null.
      if(string.IsNullOrEmpty(strValue)){
        string tmp=strValue;
        strValue=null;
        return tmp;
      }
      int indx=strValue.IndexOf(p);
      if(indx < 0){
        string tmp=strValue;
        strValue=null;
        return tmp;
      }
      string result=strValue.Substring(0,indx);
      strValue = strValue.Substring(indx + p.Length);
      return result;
    }
  }
}
