/*
 * Declares SDK callbacks for finishing with a code and an error.
 */
using UnityEngine;

namespace SDK.Common {
    internal interface ISDKListener {
        void onFinish(int intfinish, string str);
        void onError(string str);
    }
}
