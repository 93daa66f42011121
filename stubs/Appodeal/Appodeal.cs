// Stand-in for the ad service's client (AppodealAds.Unity.Api.Appodeal): the service is not rebuilt.
// Nothing is shown and nothing goes on the network; each call is kept in a record that a run can read.
using System.Collections.Generic;

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        /// <summary>The calls made, in order, such as "initialize 7" and "show 8".</summary>
        public static readonly List<string> Requests = new List<string>();

        public static void disableLocationPermissionCheck() { Requests.Add("disableLocationPermissionCheck"); }
        public static void initialize(string appKey, int adTypes) { Requests.Add("initialize " + adTypes); }
        public static bool show(int adTypes)
        {
            Requests.Add("show " + adTypes);
            return false;
        }
    }
}
