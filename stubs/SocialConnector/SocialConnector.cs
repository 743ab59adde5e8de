// Stand-in for the SocialConnector plug-in, the phone's share sheet: Share logs what it would share.
using UnityEngine;

namespace SocialConnector
{
    public static class SocialConnector
    {
        public static void Share(string text_, string url_, string textureUrl_)
        {
            Debug.Log("Share: " + text_ + "\n" + url_ + "\n" + textureUrl_);
        }
    }
}
