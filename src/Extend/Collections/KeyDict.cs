/*
 * Keyed collection whose key is taken from each item by the derived class's getKey; a duplicate
 * key makes Dictionary.Add throw. The indexer keeps the last item found in lastGet and, when KeyOf
 * confirms it matches the key, returns it again without a dictionary lookup.
 */
using System;
using System.Collections.Generic;

namespace TorsaRen.Extend.Collections {
  public abstract class KeyDict<T,Key>where T:class {
    private IDictionary<Key,T> dict=new Dictionary<Key,T>();

    protected abstract Key getKey(T t);

    public KeyDict(IList<T> value) {
      if(value==null){
        return;
      }
      foreach(T t in value){
        dict.Add(getKey(t),t);
      }
    }

    public void Add(T value){
      dict.Add(getKey(value),value);
    }

    private T lastGet;
    protected abstract bool KeyOf(T value, Key key);
    
    public bool ContainsKey(Key key) {
      // A miss sets lastGet to null, so the indexer's shortcut is skipped on the next read.
      return dict.TryGetValue(key, out lastGet) ;
    }

    public T this[Key key] {
      get {
        if (lastGet != null && KeyOf(lastGet, key)) {
          return lastGet;
        }
        if (dict.TryGetValue(key, out lastGet)) {
          return lastGet;
        }
        throw new Exception("Key不存在：" + key);
      }
    }

    public IEnumerable<T> Each() {
      foreach (T value in dict.Values) {
        yield return value;
      }
    }
  }
}
