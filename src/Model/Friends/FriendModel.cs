using UnityEngine;
using Galletor.Hunter.Framework.Net;

namespace Galletor.Hunter.Model.Friends
{
    public class FriendModel
    {
        /// <summary>
        /// Sends a friend request to the player.
        /// </summary>
        public void AddFriend(int uid)
        {
            WWWForm form = new WWWForm();
            form.AddField("uid", uid);
            HTTP.JsonAct("?act=Friend.addFriend", form, (ret) => Debug.Log("friend request sent: " + uid));
        }
    }
}
