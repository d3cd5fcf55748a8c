/*
 * Event arguments carrying a single settable Message string, null until assigned.
 */
using GoogleMobileAds.Common;
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public AdFailedToLoadEventArgs()
        {

        }
        public string Message { get; set; }
    }
}
