// Stand-in for the Facebook SDK for Unity's FB class (Facebook.Unity namespace): the sign-in service and the Graph API
// paths the game calls (/me/scores GET and POST, /app/scores, /me/friends), answered from the stand-in's own state.
// Settings (environment variables): FB_USER ("id:name": the Facebook account on the device; unset: nobody, and every
// login is cancelled), FB_FRIENDS ("id:name:score,id:name:score": that account's friends who play, with their scores).
// A test or the start program may name them instead with FB.SetTestUser. With no internet every request fails.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Facebook.Unity
{
	public static class FB
	{
		class Account
		{
			public string Id;
			public string Name;
		}

		const string UserFriendsPermission = "user_friends";
		const string PublishActionsPermission = "publish_actions";

		static bool loaded;
		static Account user;
		static List<Account> friends = new List<Account>();
		// Scores the service holds, by user id: the friends' own and those posted for the user.
		static Dictionary<string, long> scores = new Dictionary<string, long>();
		static int shareCount;

		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		/// <summary>
		/// Names the Facebook account on the device ("id:name", null for nobody) and its friends who play
		/// ("id:name:score,..."), in place of FB_USER and FB_FRIENDS. Logs out and forgets the scores posted so far.
		/// </summary>
		public static void SetTestUser(string userSpec, string friendsSpec = null)
		{
			loaded = true;
			AccessToken.CurrentAccessToken = null;
			user = null;
			friends = new List<Account>();
			scores = new Dictionary<string, long>();
			if (!string.IsNullOrEmpty(userSpec))
			{
				string[] parts = userSpec.Split(':');
				user = new Account { Id = parts[0].Trim(), Name = string.Join(":", parts.Skip(1)).Trim() };
			}
			if (!string.IsNullOrEmpty(friendsSpec))
			{
				foreach (string spec in friendsSpec.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				{
					string[] parts = spec.Split(':');
					if (parts.Length < 3) throw new ArgumentException("A friend is written id:name:score, not " + spec);
					Account friend = new Account { Id = parts[0].Trim(), Name = string.Join(":", parts.Skip(1).Take(parts.Length - 2)).Trim() };
					friends.Add(friend);
					scores[friend.Id] = long.Parse(parts[parts.Length - 1].Trim(), CultureInfo.InvariantCulture);
				}
			}
		}

		static void EnsureLoaded()
		{
			if (!loaded) SetTestUser(Environment.GetEnvironmentVariable("FB_USER"), Environment.GetEnvironmentVariable("FB_FRIENDS"));
		}

		static bool Offline { get { return Application.internetReachability == NetworkReachability.NotReachable; } }

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
		{
			EnsureLoaded();
			IsInitialized = true;
			Debug.Log("Facebook: SDK initialized");
			if (onInitComplete != null) onInitComplete();
		}

		public static void ActivateApp()
		{
			Debug.Log("Facebook: app activation logged");
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			LogIn(permissions, callback);
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			LogIn(permissions, callback);
		}

		/// <summary>The device's account, if any, grants what is asked on top of what it granted before; with none the dialog is cancelled.</summary>
		static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			FacebookResult result = Unavailable();
			if (result == null && user == null) result = FacebookResult.Cancel();
			else if (result == null)
			{
				AccessToken old = AccessToken.CurrentAccessToken;
				List<string> granted = old != null && old.UserId == user.Id ? old.Permissions.ToList() : new List<string>();
				foreach (string p in permissions ?? Enumerable.Empty<string>())
					if (!granted.Contains(p)) granted.Add(p);
				AccessToken.CurrentAccessToken = new AccessToken(user.Id, granted);
				Debug.Log("Facebook: " + user.Name + " logged in with " + string.Join(",", granted));
				result = FacebookResult.Success(new Dictionary<string, object>
				{
					{ "user_id", user.Id },
					{ "access_token", "token-" + user.Id },
					{ "granted_permissions", granted.Cast<object>().ToList() },
					{ "declined_permissions", new List<object>() }
				});
			}
			if (callback != null) callback(result);
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null)
		{
			FacebookResult result = Graph(query, method, formData);
			if (callback != null) callback(result);
		}

		static FacebookResult Graph(string query, HttpMethod method, IDictionary<string, string> formData)
		{
			FacebookResult unavailable = Unavailable();
			if (unavailable != null) return unavailable;
			AccessToken token = AccessToken.CurrentAccessToken;
			if (token == null || user == null || token.UserId != user.Id)
				return FacebookResult.Failure("An active access token must be used to query information about the current user.");
			string path = query.Split('?')[0].TrimEnd('/');
			bool seesFriends = token.Permissions.Contains(UserFriendsPermission);

			if (method == HttpMethod.GET && path == "/me/scores")
			{
				List<object> data = new List<object>();
				if (scores.ContainsKey(user.Id)) data.Add(ScoreEntry(user));
				return FacebookResult.Success(new Dictionary<string, object> { { "data", data } });
			}
			if (method == HttpMethod.POST && path == "/me/scores")
			{
				if (!token.Permissions.Contains(PublishActionsPermission))
					return FacebookResult.Failure("(#200) Requires extended permission: publish_actions");
				string text;
				long score;
				if (formData == null || !formData.TryGetValue("score", out text) || !long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out score))
					return FacebookResult.Failure("(#100) The score parameter must be an integer");
				scores[user.Id] = score;
				Debug.Log("Facebook: score " + score + " stored for " + user.Name);
				return FacebookResult.Success(new Dictionary<string, object> { { "success", true } });
			}
			if (method == HttpMethod.GET && path == "/app/scores")
			{
				IEnumerable<Account> players = new[] { user }.Concat(seesFriends ? friends : new List<Account>());
				List<Account> ranked = players.Where(a => scores.ContainsKey(a.Id)).OrderByDescending(a => scores[a.Id]).ToList();
				Match limit = Regex.Match(query, @"limit\((\d+)\)");
				if (limit.Success) ranked = ranked.Take(int.Parse(limit.Groups[1].Value, CultureInfo.InvariantCulture)).ToList();
				return FacebookResult.Success(new Dictionary<string, object> { { "data", ranked.Select(a => (object)ScoreEntry(a)).ToList() } });
			}
			if (method == HttpMethod.GET && path == "/me/friends")
			{
				List<object> data = (seesFriends ? friends : new List<Account>())
					.Select(a => (object)new Dictionary<string, object> { { "name", a.Name }, { "id", a.Id } }).ToList();
				return FacebookResult.Success(new Dictionary<string, object>
				{
					{ "data", data },
					{ "summary", new Dictionary<string, object> { { "total_count", (long)friends.Count } } }
				});
			}
			return FacebookResult.Failure("Unsupported " + method + " request: " + query);
		}

		/// <summary>The failure every request meets before FB.Init or offline; null when the service can be reached.</summary>
		static FacebookResult Unavailable()
		{
			EnsureLoaded();
			if (!IsInitialized) return FacebookResult.Failure("FB.Init() has not been called");
			if (Offline) return FacebookResult.Failure("Network error: the Facebook server cannot be reached");
			return null;
		}

		static Dictionary<string, object> ScoreEntry(Account a)
		{
			return new Dictionary<string, object>
			{
				{ "score", scores[a.Id] },
				{ "user", new Dictionary<string, object> { { "name", a.Name }, { "id", a.Id } } }
			};
		}

		/// <summary>The device's account shares the link; with none the share dialog is cancelled.</summary>
		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
		{
			FacebookResult result = Unavailable();
			if (result == null && user == null) result = FacebookResult.Cancel();
			else if (result == null)
			{
				shareCount++;
				Debug.Log("Facebook: " + user.Name + " shared " + contentURL + " (" + contentTitle + ")");
				result = FacebookResult.Success(new Dictionary<string, object> { { "postId", user.Id + "_" + shareCount } });
			}
			if (callback != null) callback(result);
		}
	}
}
