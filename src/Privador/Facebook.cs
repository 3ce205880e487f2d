using System;
using SimpleJSON;

namespace Privador
{
    public class FaceBook
    {
        public enum FBAppRequest
        {
            AllUsers, AppUsers, NonAppUsers
        }

        private static FaceBook instance;

        public string fbFriendsId = String.Empty;
        public string[,] fbFriendsData;

        #region Singleton
        public static FaceBook Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FaceBook();
                }
                return instance;
            }
        }
        #endregion

        public void Initialize()
        {
        }

        public void FBLogin()
        {
        }

        #region Login
        private void OnInitComplete()
        {
        }

        private void OnHideUnity(bool isGameShown)
        {
            UnityEngine.Debug.Log(String.Format("OnHideUnity Called {0}\n", isGameShown));
            UnityEngine.Debug.Log("Is game shown: " + isGameShown);
        }

        /// <summary>
        /// Always false.
        /// </summary>
        public static bool IsLoggedIn
        {
            get
            {
                return false;
            }
        }

        public string GetFBId()
        {
            return String.Empty;
        }

        private void GetUserDetails()
        {
        }
        
        #endregion

        #region Friends
        public void GetFBFriendsList()
        {
        }
        #endregion

        #region Leaderboard
        public void PostScore(int score)
        {
        }

        public void GetLeaderboard()
        {
        }
        #endregion

        #region Request/Invites
        public void SendAppRequest(string message, FBAppRequest filter)
        {
        }

        public void AppInvite()
        {

        }
        #endregion

        /// <summary>
        /// Expects a JSON object with a "data" array of entries holding "name" and "id". Each row
        /// of fbFriendsData is [name, id].
        /// </summary>
        private void ParseFriendsData(string fbRawResult)
        {
            UnityEngine.Debug.Log("Entered into fbFriends list parsing");
            var rawData = JSON.Parse(fbRawResult);      //Whole Result
            var friendsData = rawData["data"];          //Friends data
            fbFriendsData = new string[friendsData.Count, 2];

            for (var i = 0; i < friendsData.Count; i++)
            {
                string fbName = friendsData[i]["name"].Value;
                string fbId = friendsData[i]["id"].Value;
                fbFriendsData[i, 0] = fbName;
                fbFriendsData[i, 1] = fbId;
                // fbFriendsId is not reset first, so repeated parses append to the earlier list.
                // Two friends with ids 1 and 2 turn an empty string into "1,2," before trimming.
                fbFriendsId = fbFriendsId + fbId + ",";
            }
            // Drops the trailing separator, leaving "1,2". An empty "data" array leaves the string
            // unchanged and gives a zero-row array.
            fbFriendsId = fbFriendsId.TrimEnd(new char[] { ',' });
        }
    }
}
