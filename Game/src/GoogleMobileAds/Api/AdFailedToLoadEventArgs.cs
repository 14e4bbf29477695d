/*
 * Event data carrying a settable Message string for a failed ad load.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public AdFailedToLoadEventArgs() : base()
        {
        }

        public string Message { get; set; }
    }
}
