/*
 * Wraps the Facebook Unity SDK behind a lazily created FaceBook singleton. It starts the SDK, logs
 * in with the public_profile and user_friends permissions, and sends app requests and invites. Two
 * deferrals tie these steps together: a login asked for before the SDK is ready waits for
 * OnInitComplete, and an invite asked for during a login waits for OnLoginResult. ParseFriendsData
 * turns a JSON friends result into a name/id table and a comma-separated id list.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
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

        /// <summary>
        /// Comma-separated friend ids built by ParseFriendsData; each parse appends to whatever the
        /// string already holds.
        /// </summary>
        public string fbFriendsId = String.Empty;
        /// <summary>
        /// One row per friend, in result order; column 0 is the name and column 1 the id.
        /// </summary>
        public string[,] fbFriendsData;

        private const string InviteMessage = "Join me and experience the biggest diamond heist ever!";
        /// <summary>
        /// _loginOnInit makes OnInitComplete retry FBLogin, _loggingIn marks a login in flight so
        /// AppInvite can wait for it, and _inviteAfterLogin holds that waiting invite.
        /// </summary>
        private bool _loginOnInit;
        private bool _loggingIn;
        private bool _inviteAfterLogin;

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
            // Skips FB.Init when the SDK already reports being initialized.
            if (!FB.IsInitialized)
            {
                FB.Init(OnInitComplete, OnHideUnity);
            }
        }

        /// <summary>
        /// Asks the player to log in, first starting the SDK if needed.
        /// </summary>
        public void FBLogin()
        {
            _loggingIn = true;
            if (!FB.IsInitialized)
            {
                _loginOnInit = true;
                Initialize();
                return;
            }
            FB.LogInWithReadPermissions(new List<string>() { "public_profile", "user_friends" }, OnLoginResult);
        }

        #region Login
        private void OnInitComplete()
        {
            // Only a login deferred by FBLogin continues here. The flag is cleared first, so the
            // retried FBLogin goes straight to the permission prompt instead of deferring again.
            if (_loginOnInit)
            {
                _loginOnInit = false;
                FBLogin();
            }
        }

        /// <summary>
        /// An invite asked for while the login was under way goes out once the player is logged in.
        /// </summary>
        private void OnLoginResult(ILoginResult result)
        {
            _loggingIn = false;
            // A failed login without an error message is logged as cancelled.
            UnityEngine.Debug.Log("FB login: " + (IsLoggedIn ? "logged in" : (result.Error ?? "cancelled")));
            if (_inviteAfterLogin && IsLoggedIn)
            {
                AppInvite();
            }
            _inviteAfterLogin = false;
        }

        private void OnHideUnity(bool isGameShown)
        {
            UnityEngine.Debug.Log(String.Format("OnHideUnity Called {0}\n", isGameShown));
            UnityEngine.Debug.Log("Is game shown: " + isGameShown);
        }

        /// <summary>
        /// True once the player has logged in to Facebook.
        /// </summary>
        public static bool IsLoggedIn
        {
            get
            {
                return FB.IsLoggedIn;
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
        /// <summary>
        /// AllUsers leaves filters null, so no filter is sent; the other two values map to the SDK
        /// filter names app_users and app_non_users.
        /// </summary>
        public void SendAppRequest(string message, FBAppRequest filter)
        {
            List<object> filters = null;
            if (filter == FBAppRequest.AppUsers)
            {
                filters = new List<object>() { "app_users" };
            }
            else if (filter == FBAppRequest.NonAppUsers)
            {
                filters = new List<object>() { "app_non_users" };
            }
            FB.AppRequest(message, null, filters, null, null, String.Empty, String.Empty, OnAppRequestResult);
        }

        private void OnAppRequestResult(IAppRequestResult result)
        {
            UnityEngine.Debug.Log("FB app request: " + (result.Cancelled ? "cancelled" : "sent") + " " + result.RawResult);
        }

        /// <summary>
        /// Invites the player's friends to the game. Needs a login: while one is under way the
        /// invite waits for it, otherwise nothing is sent.
        /// </summary>
        public void AppInvite()
        {
            if (!IsLoggedIn)
            {
                // If no login is under way, _inviteAfterLogin becomes false and the invite is
                // dropped rather than queued.
                _inviteAfterLogin = _loggingIn;
                UnityEngine.Debug.Log("FB invite needs a login");
                return;
            }
            SendAppRequest(InviteMessage, FBAppRequest.AllUsers);
        }
        #endregion

        /// <summary>
        /// Example: with fbFriendsId empty and data [{name A, id 1}, {name B, id 2}], the rows
        /// become (A,1) and (B,2), and the id string grows to "1,2," before being trimmed to "1,2".
        /// An empty data array gives a 0-by-2 table and leaves the id string unchanged.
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
                fbFriendsId = fbFriendsId + fbId + ",";
            }
            fbFriendsId = fbFriendsId.TrimEnd(new char[] { ',' });
        }
    }
}
