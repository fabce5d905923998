/*
 * Declares callbacks for ad loaded, error and dismissed events.
 */
using UnityEngine;

namespace SDK.Common {
    internal interface IAdListener {

        void onLoaded(string param);
        void onError(string param, string error);
        void onDismissed(string param);

    }
}
