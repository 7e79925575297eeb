// Stand-in for the publisher's Neocortex ad SDK (NeocortexData.Neocortex): it shows no ad; the no-ads state and the custom
// ad events the game raises are kept and printed.
using System.Collections.Generic;
using UnityEngine;

namespace NeocortexData
{
    public class Neocortex
    {
        public enum AdPlacement { AdPlacementTop, AdPlacementBottom, AdPlacementCenter }

        static Neocortex instance;
        public static bool NoAdsState { get; private set; }
        public static readonly List<string> CustomEvents = new List<string>();

        public static Neocortex getInstance() { return instance ?? (instance = new Neocortex()); }

        public static void Set_NoAdsState()
        {
            NoAdsState = true;
            Debug.Log("[neocortex stand-in] no-ads state set");
        }

        public static void onCustomEventG(string eventName, AdPlacement placement)
        {
            CustomEvents.Add(eventName);
            Debug.Log("[neocortex stand-in] custom event " + eventName + " at " + placement + (NoAdsState ? " (no ads)" : " (no ad ready)"));
        }
    }
}
