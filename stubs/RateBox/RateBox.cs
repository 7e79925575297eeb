// Stand-in for the rating pop-up asset (FM.RateBox). The pop-up is recorded as open and printed; no one answers it here.
// Its interaction event carries the game's RateBoxActions (src/RateBoxActions.cs), so this file is compiled with the game,
// not into the Stubs library.
using System;
using UnityEngine;

namespace FM
{
    public class RateBox
    {
        public static readonly RateBox instance = new RateBox();

        public event Action<bool, RateBoxActions> OnPopupInteraction;
        public bool isVisible;
        public int eventCount;

        public static void Show()
        {
            instance.isVisible = true;
            Debug.Log("[rate box stand-in] rating pop-up shown");
            if (instance.OnPopupInteraction != null) instance.OnPopupInteraction(true, RateBoxActions.OPEN);
        }

        public static void IncreaseEventCount() { instance.eventCount++; }

        public void HardResetPrefs()
        {
            eventCount = 0;
            isVisible = false;
        }
    }
}
