// Plain stand-in for the UnityScript runtime's UnityRuntimeServices, not the real runtime:
// EmptyEnumerator is what a converted coroutine without a yield returns.
using System.Collections;

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        public static IEnumerator EmptyEnumerator
        {
            get { return new object[0].GetEnumerator(); }
        }
    }
}
