// Plain stand-in for the UnityScript runtime's UnityScript.Lang.Array (a dynamic list of objects),
// not the real runtime: only what the converted scripts use.
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array
    {
        List<object> items = new List<object>();

        public Array()
        {
        }

        public Array(params object[] values)
        {
            items.AddRange(values);
        }

        public object this[int index]
        {
            get { return items[index]; }
        }
    }
}
