/*
 * Callback contract for a popup's click and cancel-button events.
 */
using UnityEngine;

namespace IgaworksUnityAOS
{
    interface IgawLiveOpsPopupUnityEventListener
    {
        void onPopupClick();
        void onCancelPopupBtnClick();
    }
}
