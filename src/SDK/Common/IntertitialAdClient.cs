/*
 * Declares interstitial ad calls: listener setup, loading, showing, both at once, and test calls.
 */
using UnityEngine;

namespace SDK.Common {
    internal interface IntertitialAdClient {


        void setAdListener();

        void loadAds(string param);
        void loadAndShowAds(string param);

        void showAds(string param);

        void showTest(string str);
        void addDeviceTest(string str);


    }
}
