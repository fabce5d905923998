/*
 * Declares SDK client calls: startup, app exit, loading, checking and showing exit ads, a string
 * getter, and two setters of default ad settings given as ids and integers.
 */
using UnityEngine;

namespace SDK.Common {
    internal interface SDKClient {
        void startSDK();

        void exitApp();

        void showTest(string str);

        void showExitAds();

        void loadExitAds();

        bool isExitAdLoaded();
        string getMoreApp();

        void setDefaultAds(string param, string type, string idads, int first, int next, int freAds, int freBottomAds, int back, int color);

        void setDefaultAdsAllParam(string type, string idads, int first, int next, int freAds, int freBottomAds, int back, int color);


    }
}
