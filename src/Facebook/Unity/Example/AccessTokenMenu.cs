/*
 * Adds a menu button that asks the Facebook SDK to refresh the current access token and passes the
 * response to HandleResult.
 */
using Facebook.MiniJSON;

namespace Facebook.Unity.Example
{
    internal class AccessTokenMenu : MenuBase
    {
        protected override void GetGui()
        {
            if (Button("Refresh Access Token"))
            {
                FB.Mobile.RefreshCurrentAccessToken(this.HandleResult);
            }
        }
    }
}
