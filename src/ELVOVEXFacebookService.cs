/*
 * Wraps the Facebook SDK for Unity so the game can initialize it, log in with read or publish
 * permissions, post and read scores through the Graph API, list friends, share a link and download
 * profile pictures. Outcomes arrive asynchronously: each SDK callback turns the response into an
 * ELVOVEXFacebookResult (a success flag plus, for list fetches, the parsed users) and hands it to
 * the caller's ELVOVEXFacebookDelegate. The class keeps no state of its own; login and permission
 * checks read the SDK's static FB and AccessToken, so InitializeFacebook and a login must come
 * before the permission-dependent calls. The picture loaders are coroutines and must be run with
 * StartCoroutine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using Facebook.Unity;

/// <summary>
/// Wraps the Facebook SDK calls used by the game and reports outcomes through
/// ELVOVEXFacebookDelegate with a ELVOVEXFacebookResult.
/// </summary>
public class ELVOVEXFacebookService
{
    /// <summary>
    /// Permission names passed to the login calls and matched against the permissions granted on
    /// the current access token.
    /// </summary>
    public static string PUBLIC_PROFILE_PERMISSION = "public_profile";
    public static string EMAIL_PERMISSION = "email";
    public static string USER_FRIENDS_PERMISSION = "user_friends";
    public static string PUBLISH_ACTIONS_PERMISSION = "publish_actions";

    /// <summary>
    /// FB.Init runs only the first time; later calls just log an app activation, so calling this on
    /// every screen show is harmless. OnHideUnity is registered as the SDK's hide handler.
    /// </summary>
    public void InitializeFacebook()
    {
        if (!FB.IsInitialized)
        {
            FB.Init( InitCallback, OnHideUnity);
        }
        else
        {
            FB.ActivateApp();
        }
    }

    /// <summary>
    /// Runs once FB.Init finishes: activates the app only if initialization succeeded, and
    /// otherwise only logs the login and token state.
    /// </summary>
    private void InitCallback()
    {
        if (FB.IsInitialized)
            FB.ActivateApp();
        else
            Debug.Log("Failed to Initialize the Facebook SDK");

        if (FB.IsLoggedIn)
            Debug.Log("Facebook silently Logged In");
        else
            Debug.Log("Facebook cannot Logged In");

        if( AccessToken.CurrentAccessToken != null)
        {
            Debug.Log("Facebook silently Logged In");
        }
        else
        {
            Debug.Log("Current token is null");
        }
    }

    /// <summary>
    /// The SDK calls this when its own UI covers or uncovers the game; a timeScale of 0 freezes
    /// time-based gameplay while the game is hidden, and 1 resumes it.
    /// </summary>
    protected void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    #region  API handle

    /// <summary>
    /// Returns false when there is no token, so a logged-out user never reaches the Permissions
    /// lookup; otherwise true only if the granted list contains the name.
    /// </summary>
    public bool ContainsPermission(string permission)
    {
        bool isSuccess = false;
        if (AccessToken.CurrentAccessToken != null && AccessToken.CurrentAccessToken.Permissions.Contains(permission)) 
        {
            isSuccess = true;
        }
        return isSuccess;
    }

    /// <summary>
    /// The token is checked first, so a missing token yields false with a log line even if
    /// FB.IsLoggedIn would say otherwise.
    /// </summary>
    public bool IsUserLogin()
    {
        if (AccessToken.CurrentAccessToken == null) 
        {
            Debug.Log("No AccessToken ");
            return false;
        }
        return FB.IsLoggedIn;
    }
  
    /// <summary>
    /// Asks for public_profile, email and user_friends together; success depends only on Error
    /// being null, and the callback runs before the raw response is logged.
    /// </summary>
    public void PerformFacebookLogin(ELVOVEXFacebookDelegate callBack)
    {
        List<string> permissions = new List<string>();
        permissions.Add(PUBLIC_PROFILE_PERMISSION);
        permissions.Add(EMAIL_PERMISSION);
        permissions.Add(USER_FRIENDS_PERMISSION);
        FB.LogInWithReadPermissions(permissions, delegate(ILoginResult loginResult) 
            {

                if (loginResult.Error == null) {
                    callBack.Invoke(new ELVOVEXFacebookResult(true));
                }
                else
                {
                    callBack.Invoke(new ELVOVEXFacebookResult(false));
                }
                Debug.Log("Raw result " + loginResult.RawResult);
            });
    }
    /// <summary>
    /// Requests just user_friends through a fresh read login; the caller gets true when the SDK
    /// returns no error.
    /// </summary>
    public void PerformRequestUserFriendsPermission(ELVOVEXFacebookDelegate callBack)
    {
        List<string> permissions = new List<string>();
        permissions.Add(USER_FRIENDS_PERMISSION);
        FB.LogInWithReadPermissions(permissions, delegate(ILoginResult logInResult) 
            {
                if (logInResult.Error == null)
                {
                    callBack.Invoke(new ELVOVEXFacebookResult(true));
                }
                else 
                {
                    callBack.Invoke(new ELVOVEXFacebookResult(false));
                }
            });
    }

    /// <summary>
    /// Publish permissions need the SDK's separate publish login; the success rule is the same as
    /// for read logins.
    /// </summary>
    public void PerformRequestPublishPermission(ELVOVEXFacebookDelegate callBack)
    {
        List<string> permissions = new List<string>();
        permissions.Add(PUBLISH_ACTIONS_PERMISSION);
        FB.LogInWithPublishPermissions(permissions, delegate(ILoginResult logInResult) 
            {
                if (logInResult.Error == null)
                {
                    callBack.Invoke(new ELVOVEXFacebookResult(true));
                }
                else 
                {
                    callBack.Invoke(new ELVOVEXFacebookResult(false));
                }
            });
    }

    /// <summary>
    /// Posts the player's last completed level as the score, but only if it beats the stored one.
    /// With no network or no publish_actions it returns after a log line and calls nothing, since
    /// this method has no callback. Example: stored 12 and new 15 posts 15; new 10 posts nothing;
    /// no stored entry posts the new value. A failed or cancelled GET posts nothing.
    /// </summary>
    public void PerformPostScore()
    {
        if ( Application.internetReachability == NetworkReachability.NotReachable
            || !ContainsPermission(PUBLISH_ACTIONS_PERMISSION)
            )
        {
            Debug.Log("Cannot post score "+ (Application.internetReachability == NetworkReachability.NotReachable));
            return;
        }
        // First get old score
        int newScore=  GameDataController.getInstance._playerData.lastLevelCompleted;
        int oldScore = 0;
        FB.API("/me/scores", HttpMethod.GET, delegate(IGraphResult resultGet )
           {
            // Get old score
                if (resultGet.Error == null && !resultGet.Cancelled)
                {
                    // Reads the "data" list and treats its first element as this user's score
                    // record.
                    var dict = resultGet.ResultDictionary["data"] as List<object>;
                    if (dict.Count > 0)
                    {
                        var dataJson = dict[0] as Dictionary<string, object>;
                      
                        // The score is parsed through its string form, so a JSON number of any
                        // boxed type becomes an int.
                        oldScore = int.Parse(dataJson["score"].ToString());
                        Debug.Log("old Scroe"+oldScore);
                        if (newScore > oldScore)
                        {
                            PostScore(newScore);
                        }
                    }
                    else
                    {
                        PostScore(newScore);
                    }
                }
           });
    }

    /// <summary>
    /// Sends the score as a form field to /me/scores; the outcome is only logged.
    /// </summary>
    private void PostScore(int score)
    {
        Dictionary<string, string> scoreData = new Dictionary<string, string>() { { "score", score.ToString() } };
        FB.API("/me/scores", HttpMethod.POST, delegate(IGraphResult resultPost)
        {
            if (resultPost.Error == null)
            {
                Debug.Log("Post score success");
            }
            else
            {
                Debug.Log("Post socre fails");
            }
        }, scoreData);
    }

    /// <summary>
    /// Fetches the app's score entries with their user fields and reports them as a list in
    /// response order; sorting is left to the caller. Entries without a user dictionary are skipped
    /// with a log, scores are parsed as float, and an empty "data" list still reports success with
    /// an empty list.
    /// </summary>
    public void PerformFetchUserFriendsScore (ELVOVEXFacebookDelegate callBack)
    {
        FB.API("/app/scores?fields=score,user.limit(30)", Facebook.Unity.HttpMethod.GET, delegate(IGraphResult graphResult) 
            {
                if (graphResult.Error == null)
                {
                    Debug.Log("Raw result " + graphResult.RawResult);
                    Debug.Log("Result dic " + graphResult.ResultDictionary.ToString());
                    var dict = graphResult.ResultDictionary["data"] as IList<object>;
                    IList<ELVOVEXFacebookUser> listUsers = new List<ELVOVEXFacebookUser>();
                    foreach(Dictionary<string,object> json in dict)
                    {
                        Debug.Log("Score: "+ json["score"]);
                        var dataJson = json["user"] as Dictionary<string, object>;
                        if ( dataJson !=null)
                        {
                            var name = dataJson["name"];
                            var id = dataJson["id"];
                            var score = json["score"];
                            Debug.Log("Name: "+ name);
                            Debug.Log("Id: "+ dataJson["id"]);
                        
                            ELVOVEXFacebookUser user = new ELVOVEXFacebookUser();
                            user.userName = name.ToString();
                            user.userId = id.ToString();
                            user.score = float.Parse(score.ToString());
                            listUsers.Add(user);
                        }
                        else
                        {
                            Debug.Log("User is null");
                        }
                    }
                    callBack.Invoke(new ELVOVEXFacebookResult(true, listUsers));
                }
                else 
                {
                    callBack.Invoke(new ELVOVEXFacebookResult(false));
                    Debug.Log("error : "+ graphResult.Error);
                }
            });
    }

    /// <summary>
    /// Lists the user's friends by name and id; these entries carry no score, so each user's score
    /// stays 0.
    /// </summary>
    public void PerformFetchUserFriends(ELVOVEXFacebookDelegate callBack)
    {
        FB.API("/me/friends", Facebook.Unity.HttpMethod.GET, delegate(IGraphResult graphResult) 
        {
            if (graphResult.Error == null)
            {
                Debug.Log("Raw result " + graphResult.RawResult);
                Debug.Log("Result dic " + graphResult.ResultDictionary.ToString());
                var dict = graphResult.ResultDictionary["data"] as IList<object>;
                IList<ELVOVEXFacebookUser> listUsers = new List<ELVOVEXFacebookUser>();
                foreach(Dictionary<string,object> json in dict)
                {
                    var name = json["name"];
                    var id = json["id"];
                    ELVOVEXFacebookUser user = new ELVOVEXFacebookUser();
                    user.userName = name.ToString();
                    user.userId = id.ToString();
                    listUsers.Add(user);
                    Debug.Log("Name: "+ name);
                    Debug.Log("Id: "+ id);
                }
                callBack.Invoke(new ELVOVEXFacebookResult(true, listUsers));
            }
            else 
            {
                callBack.Invoke(new ELVOVEXFacebookResult(false));
                Debug.Log("error : "+ graphResult.Error);
            }
        });
    }
    #endregion

    /// <summary>
    /// Shows the native activity indicator, then shares the fixed store link with title "Buro", an
    /// empty description and no picture; PostCallback stops the indicator when the share ends.
    /// </summary>
    public void ShareLink()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.InversedLarge);
        Handheld.StartActivityIndicator();
        Uri urlLink = new Uri("https://play.google.com/store/apps/details?id=com.fenvivan.runner");
        FacebookDelegate<IShareResult> callback  = PostCallback;
        FB.ShareLink (
            urlLink,
            "Buro",
            "",
            null, callback);
    }

    /// <summary>
    /// Returns null when there is no token, after logging, instead of throwing.
    /// </summary>
    public string CurrentUserId()
    {
        if ( AccessToken.CurrentAccessToken == null)
        {
            Debug.Log("CurrentAccessToken is null, return from CurrentUserId");
            return null;
        }

        Debug.Log("UserId " + AccessToken.CurrentAccessToken.UserId);
        return AccessToken.CurrentAccessToken.UserId;
    }

    /// <summary>
    /// Coroutine that downloads the current user's large Graph picture into a texture and assigns
    /// it to the renderer as a sprite pivoted at its centre, with no crop. LoadImageIntoTexture
    /// resizes the 128x128 texture to the downloaded image's size.
    /// </summary>
    public IEnumerator LoadDefaultUserImage(SpriteRenderer profilePic)
    {
        var url = new WWW("https://graph.facebook.com/"+CurrentUserId()+"/picture?type=large");
        Texture2D textFb2 = new Texture2D(128, 128, TextureFormat.RGB24, false);
        yield return url;
       
        url.LoadImageIntoTexture(textFb2);
        url.Dispose();
        Sprite image = new Sprite();
        image = Sprite.Create (textFb2, new Rect(0, 0, textFb2.width, textFb2.height), new Vector2(0.5f, 0.5f));

        profilePic.sprite = image;
        Debug.Log("Working");
    }

    /// <summary>
    /// Same download as the default loader, then crops the picture to a circle. Radius and centre
    /// come from integer halves of the size, so a 200x200 image gives radius 100 at (100, 100), and
    /// a 201-wide image still gives 100. The uncropped texture is destroyed once CalculateTexture
    /// has copied its pixels.
    /// </summary>
    public IEnumerator LoadUserImage(string userId, SpriteRenderer profilePic)
    {
        Debug.Log("Start fetch image " + userId);
        var url = new WWW("https://graph.facebook.com/"+userId+"/picture?type=large");
        Texture2D textFb2 = new Texture2D(1, 1);
        yield return url;

        url.LoadImageIntoTexture(textFb2);
        url.Dispose();
        float cx = textFb2.width/2;
        float cy = textFb2.height/2;
        Texture2D source = textFb2;
        textFb2 = (CalculateTexture (textFb2.height, textFb2.width, cx, cx, cy, textFb2));
        Texture2D.Destroy(source);
        Sprite image = new Sprite();
        image = Sprite.Create (textFb2, new Rect(0, 0, textFb2.width, textFb2.height), new Vector2(0.5f, 0.5f));
        profilePic.sprite = image;

        Debug.Log("Working");
    }

    /// <summary>
    /// Identical to the SpriteRenderer overload, but assigns the sprite to a UI Image; the
    /// leaderboard rows use this one.
    /// </summary>
    public IEnumerator LoadUserImage(string userId, Image profilePic)
    {
        Debug.Log("Start fetch image " + userId);
        var url = new WWW("https://graph.facebook.com/"+userId+"/picture?type=large");
        Texture2D textFb2 = new Texture2D(1, 1);
        yield return url;

        url.LoadImageIntoTexture(textFb2);
        url.Dispose();
        float cx = textFb2.width/2;
        float cy = textFb2.height/2;
        Texture2D source = textFb2;
        textFb2 = (CalculateTexture (textFb2.height, textFb2.width, cx, cx, cy, textFb2));
        Texture2D.Destroy(source);
        Sprite image = new Sprite();
        image = Sprite.Create (textFb2, new Rect(0, 0, textFb2.width, textFb2.height), new Vector2(0.5f, 0.5f));


        profilePic.sprite = image;
        Debug.Log("Working");
    }

    /// <summary>
    /// Logs the share result and any error, and always stops the indicator that ShareLink started,
    /// whether the share succeeded or not.
    /// </summary>
    private void PostCallback (IResult restult)
    {
        Debug.Log(restult);
        if (restult.Error != null)
        {
            Debug.Log(restult.Error);
            Debug.Log ("post pictures already !");
        }

        Handheld.StopActivityIndicator();
    }

    /// <summary>
    /// Builds a w by h texture that keeps only the source pixels within distance r of (cx, cy) and
    /// makes the rest transparent. GetPixels returns rows from the bottom up, so index n maps to
    /// row n / w and column n - y * w; for w = 4, n = 6 gives y = 1, x = 2. The source must be
    /// exactly w by h for oldImg[n] to match. Apply uploads the pixels to the GPU.
    /// </summary>
    private Texture2D CalculateTexture(int h, int w,float r, float cx, float cy, Texture2D sourceTex)
    {
       
        Color[] oldImg = sourceTex.GetPixels(0, 0, sourceTex.width, sourceTex.height);
        Texture2D newtext = new Texture2D(w, h);
        for (int n = 0; n < h * w; n++)
        {
            float y = Mathf.FloorToInt(n/w);
            float x = Mathf.FloorToInt(n-y*w);

            if (r * r >= ((x - cx) * (x - cx) + (y - cy) * (y - cy)))
            {
                newtext.SetPixel((int)x, (int)y, oldImg [n]);
            }
            else 
                {
                    newtext.SetPixel((int)x, (int)y, Color.clear);
                }
        }
        newtext.Apply();
        return newtext;
    }
}

/// <summary>
/// Record of one user parsed from a Graph response; the friends-only fetch leaves score at 0.
/// </summary>
public class ELVOVEXFacebookUser
{
    public string userName;
    public string userId;
    public string profileUrl;
    public float score;
}
