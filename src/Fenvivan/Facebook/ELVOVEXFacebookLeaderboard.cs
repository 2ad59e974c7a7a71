/*
 * Drives the Facebook friends leaderboard panel. Each time it is enabled it initializes Facebook
 * and checks the token for user_friends and publish_actions, asking the user in a dialog for any
 * that are missing. It then posts the player's score, fetches the app's scores and builds one row
 * per user, sorted high to low. Every refusal or failure ends in NotAvailableLoad, which closes
 * the panel through the home animation. A failed fetch triggers one re-login and a full reload,
 * and is_fetch_retried caps this at one retry per enable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Fenvivan.Facebook
{
    public class ELVOVEXFacebookLeaderboard : MonoBehaviour
    {
        [SerializeField]
        ELVOVEXFacebookLeaderboardItem item_prefab;

        [SerializeField]
        GridLayoutGroup layout_group;

        [SerializeField]
        AnimationHome home;

        [SerializeField]
        RectTransform back;

        ELVOVEXFacebookService facebookService;

        bool is_request_permission;

        /// <summary>
        /// Reset on each enable and set on the first fetch failure, so a second failure closes the
        /// panel instead of logging in again.
        /// </summary>
        bool is_fetch_retried;

		/// <summary>
		/// Replaces the sprite of each Image found under this panel with the "terrain" sprite named
		/// after that Image's GameObject.
		/// </summary>
		void Start()
		{
			var assetController = AssetsController.getInstance;

			Image[] images = transform.GetComponentsInChildren<Image>();

			foreach (Image item in images)
			{
				item.sprite = assetController.getSprite("terrain", item.name);
			}
		}

		/// <summary>
		/// Runs every time the panel is shown, so the permission check and fetch repeat on each
		/// opening.
		/// </summary>
		void OnEnable ()
		{
			facebookService = ELVOVEXServiceController.getInstance.facebookService;
			facebookService.InitializeFacebook();

			is_fetch_retried = false;
			LoadFriendList();
		}

		/// <summary>
		/// Clears the old rows first so stale entries are never shown. It fetches directly only
		/// when both permissions are already granted, and otherwise asks for the missing one.
		/// user_friends is checked before publish_actions, so a user lacking both is asked for
		/// friends first and for publish on the reload.
		/// </summary>
		void LoadFriendList()
		{
			ClearContent();

			var languageWord = ELVOVEXServiceController.getInstance.LanguageWord;
			if (facebookService.ContainsPermission(ELVOVEXFacebookService.USER_FRIENDS_PERMISSION))
			{
				// if facebook contains publish permission, request all score and fetch friend
				if (facebookService.ContainsPermission(ELVOVEXFacebookService.PUBLISH_ACTIONS_PERMISSION))
				{
					RequestFriendPerformFetch();
				}
				else
				{
					ShowWithDialogConfirmRequest(languageWord.fb_ask_publish_permission, delegate 
						{
							facebookService.PerformRequestPublishPermission(delegate(ELVOVEXFacebookResult pRusult) 
								{
									if (pRusult.IsSuccessful)
									{
										RequestFriendPerformFetch();
									}
									else
									{
										NotAvailableLoad();
									}
								});
						});
				}
			}
			else
			{
				ShowWithDialogConfirmRequest(languageWord.fb_ask_friend_permission, delegate 
					{
						facebookService.PerformRequestUserFriendsPermission(delegate(ELVOVEXFacebookResult fbResult) 
							{
								if (fbResult.IsSuccessful)
								{
									RequestFriendPerformFetch();
								}
								else 
								{
									Debug.Log("Get user user friends permssion failure");
									NotAvailableLoad();
								}
							});
					});
			}
		}

		/// <summary>
		/// OK runs the given action and Cancel closes the panel; the third dialog label is left
		/// empty.
		/// </summary>
		void ShowWithDialogConfirmRequest(string message, Action confirmAction)
		{
			var languageWord = ELVOVEXServiceController.getInstance.LanguageWord;
			DialogManager.Instance.SetLabel(languageWord.dialog_native_ok, languageWord.dialog_native_cancel, string.Empty);
			DialogManager.Instance.ShowSelectDialog(message, delegate(bool result) 
				{
					if (result)
					{
						if (confirmAction != null)
							confirmAction();
					}
					else
					{
						NotAvailableLoad();
					}
				});
		}
			
		/// <summary>
		/// The score post and the score fetch are sent together and not chained, so the fetched
		/// list may not yet include the score just posted.
		/// </summary>
		void RequestFriendPerformFetch()
		{
			ShowHandle(true);
				
			facebookService.PerformPostScore();
			facebookService.PerformFetchUserFriendsScore(PerformComplete);
		}

		/// <summary>
		/// On failure the first time, the user is logged in again with the read permissions and the
		/// whole permission flow reruns; the spinner started before the fetch keeps running until a
		/// later call stops it.
		/// </summary>
		void PerformComplete(ELVOVEXFacebookResult result)
		{
			if (result.IsSuccessful)
			{
				Debug.Log("Get user friends successfully");
				GenerateItem(result.UserFriens);
			}
			else 
			{
				Debug.Log("Get user friends failure");
				if (is_fetch_retried)
				{
					NotAvailableLoad();
					return;
				}
				is_fetch_retried = true;
				facebookService.PerformFacebookLogin(delegate(ELVOVEXFacebookResult reTryResult) 
					{
						if (reTryResult.IsSuccessful)
						{
							LoadFriendList();
						}
						else
						{
							NotAvailableLoad();
						}
					});
			}
		}

		/// <summary>
		/// A null list closes the panel; an empty list only stops the spinner and leaves the panel
		/// open with no rows. The content height is (cell height + spacing) times the row count
		/// plus top and bottom padding: cell 100, spacing 10, 5 users and padding 20 + 20 give 590.
		/// Scores of 1 or less take the singular level word, and only ranks 1 to 3 get a crown
		/// sprite (crown_1 to crown_3). Each picture loads in its own coroutine after the row is
		/// shown.
		/// </summary>
		void GenerateItem(IList<ELVOVEXFacebookUser> users)
		{
			if (users == null)
			{
				NotAvailableLoad();
				return;
			}

			ELVOVEXServiceController.getInstance.flurryService.LogEvent(ELVOVEXFlurryService.Leaderboard_Screen);
			Navigator.GetInstance.ChangeGameState(Navigator.GameState.LEADERBOARD_SCREEN);

			is_request_permission = false;
			var assetController = AssetsController.getInstance;
			int count = users.Count;
			print("Friend user count : " + count);
			if (count == 0)
			{
				ShowHandle(false);
				return;
			}

			users = users.OrderByDescending(u => u.score).ToList();

			Transform t = layout_group.transform;
			if (t.childCount > 0) 
			{
				foreach (Transform item in t) 
				{
					GameObject.Destroy(item.gameObject);
				}
			}

			RectTransform group = layout_group.GetComponent<RectTransform>();
			float y = (layout_group.cellSize.y + layout_group.spacing.y) * count + (layout_group.padding.bottom + layout_group.padding.top);
			group.sizeDelta = new Vector2(group.rect.width, y);

			var languageWord = ELVOVEXServiceController.getInstance.LanguageWord;
			for (int i = 0; i < count; i++) 
			{
				ELVOVEXFacebookLeaderboardItem item = GameObject.Instantiate(item_prefab);

				item.rank_num_text.text = "#" + (i + 1);
				item.name_text.text = users[i].userName;

				string levels = languageWord.fb_levels;
				if (users[i].score <= 1)
					levels = languageWord.fb_level;
				item.score_text.text = users[i].score.ToString() + " " + levels;

				item.sp_img.sprite = assetController.getSprite("terrain", "profile");

				if (i <= 2)
				{
					item.crown.sprite = assetController.getSprite("terrain", "crown_"+(i+1));
				}
				else
				{
					item.crown.gameObject.SetActive(false);
				}
					
				StartCoroutine(facebookService.LoadUserImage(users[i].userId, item.sp_img));

				Transform w = item.transform;
				item.name = "Item" + (i+1);
				w.SetParent(t);
				w.localScale = Vector3.one;
			}

			ShowHandle(false);
		}

		/// <summary>
		/// Records that the leaderboard could not be loaded, then closes the panel.
		/// </summary>
		void NotAvailableLoad()
		{
			is_request_permission = true;
			Back();
		}

		/// <summary>
		/// Stops any spinner before asking the home animation to hide the leaderboard.
		/// </summary>
		public void Back ()
		{
			ShowHandle(false);
			home.HideLeaderboard(back);
		}

		void ClearContent()
		{
			Transform t = layout_group.transform;
			if (t.childCount > 0) 
			{
				foreach (Transform item in t) 
				{
					GameObject.Destroy(item.gameObject);
				}
			}
		}

		/// <summary>
		/// Starts or stops the platform's native activity indicator.
		/// </summary>
		void ShowHandle(bool isShow)
		{
			if (isShow)
			{
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.InversedLarge);
				Handheld.StartActivityIndicator();
			}
			else 
			{
				Handheld.StopActivityIndicator();
			}
		}

    }
}
