/*
 * Declares banner ad calls: show at an integer position, and hide.
 */
using UnityEngine;

namespace SDK.Common {
    internal interface BannerAdClient {

        void showBanner(int position);

        void hideBanner();
    }
}
