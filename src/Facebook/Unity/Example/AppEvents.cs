/*
 * Menu page with one button that logs the standard achievement-unlocked app event to Facebook,
 * with no value to sum and one description parameter. It then sets the status text and logs where
 * the analytics results can be viewed.
 */
namespace Facebook.Unity.Example
{
    using System.Collections.Generic;
    using UnityEngine;

    internal class AppEvents : MenuBase
    {
        protected override void GetGui()
        {
            if (this.Button("Log FB App Event"))
            {
                this.Status = "Logged FB.AppEvent";
                string eventName = "fb_mobile_achievement_unlocked";
                float? valueToSum = null;
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("fb_description", "Clicked 'Log AppEvent' button");
                FB.LogAppEvent(eventName, valueToSum, parameters);
                LogView.AddLog("You may see results showing up at https://www.facebook.com/analytics/" + FB.AppId);
            }
        }
    }
}
