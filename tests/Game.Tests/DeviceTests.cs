/*
 * Checks how the game meets the device. The back key on home asks first, then saves, schedules
 * reminders and quits, and leaving the app saves the settings. The fifth return home asks for a
 * rating. Stock offers redeemed through BatchPlugin add to the refill stock and, with no banner
 * showing, put their notice on the navigate bar.
 */
using System.Collections.Generic;
using System.IO;
using Batch;
using UnityEngine;
using Xunit;

public class DeviceTests
{
	[Fact]
	public void BackOnHomeAsksThenSavesSchedulesTheRemindersAndQuits()
	{
		using Play play = new Play();
		play.Start();
		// Any earlier reminders are cancelled here, so the count checked below holds only those
		// scheduled by quitting.
		AndroidNotificationManager.instance.CancelAllLocalNotifications();
		play.Do("back");
		Assert.Contains("[dialog]", Program.Show());
		// The open dialog's first button is pressed, whatever its label.
		play.Do("press " + DialogManager.Instance.Current.Buttons[0]);
		Assert.True(Application.isQuitting);
		Assert.Equal(3, AndroidNotificationManager.instance.Scheduled.Count);
		// The saved prefs file must hold the player's coins after the quit.
		Assert.Contains("playerCoin", File.ReadAllText(Path.Combine(play.DataDir, "PlayerPrefs.json")));
	}

	[Fact]
	public void LeavingTheAppSavesTheSettingsAndSchedulesTheReminders()
	{
		using Play play = new Play();
		play.Start();
		play.Do("press Settings");
		Program.Run(1f);
		play.Do("press Music");
		// Reminders are cleared again after the settings change, so that only the quit's three are
		// counted.
		AndroidNotificationManager.instance.CancelAllLocalNotifications();
		Assert.Null(play.Do("quit"));
		Assert.Equal(3, AndroidNotificationManager.instance.Scheduled.Count);

		// Restart keeps the same data folder, so the sound turned off by Music must still be off
		// in the new run.
		play.Restart();
		play.Start();
		Assert.False(GameDataController.getInstance._playerSetting.isSoundEnabled);
	}

	[Fact]
	public void TheFifthReturnHomeAsksToRateAndYesOpensTheStore()
	{
		using Play play = new Play();
		play.Start();
		for (int i = 0; i < 5; i++)
		{
			// No dialog opens during the first five returns; the rating dialog must be waiting
			// only after the fifth.
			Assert.Null(DialogManager.Instance.Current);
			play.Do("press Play");
			play.Do("back");
			Program.Run(1f);
			// Any in-house interstitial met on the way back is closed, so the next press of Play
			// reaches the map.
			if (Object.FindObjectOfType<ActionInterstitial>() != null) play.Do("press CloseInterstitial");
		}
		Assert.NotNull(DialogManager.Instance.Current);
		play.Do("press " + DialogManager.Instance.Current.Buttons[0]);
		Assert.Contains(Application.OpenedUrls, url => url.Contains("play.google.com"));
	}

	[Fact]
	public void AStockOfferAddsToTheRefillStock()
	{
		using Play play = new Play();
		BatchPlugin.RedeemOfferForTest(new Offer(new Dictionary<string, string>
		{
			{ "k_message_title_en", "Gift" }, { "k_message_body_en", "Two more" }, { "k_message_title_fr", "Cadeau" }, { "k_message_body_fr", "Deux de plus" }
		}, new Feature[0], new[] { new Resource("STOCK", 2) }));
		play.Start();
		// A new game starts with one refill (see StorageTests), so the offer's 2 makes 3 once
		// Start applies it, and the HUD shows the same count.
		Assert.Equal(3, GameDataController.getInstance._playerData.refillBar);
		Assert.Equal("3", Scene.hud._refillBarText.text);
	}

	[Fact]
	public void AStockOfferWithNoBannerShowsItsNoticeBar()
	{
		using Play play = new Play();
		play.Start();
		Assert.False(MoPub.AnyBannerShown);
		BatchPlugin.RedeemOfferForTest(new Offer(new Dictionary<string, string>
		{
			{ "k_message_title_en", "Gift" }, { "k_message_body_en", "Two more" }, { "k_message_title_fr", "Cadeau" }, { "k_message_body_fr", "Deux de plus" }
		}, new Feature[0], new[] { new Resource("STOCK", 2) }));
		Program.Run(1f);
		// The notice bar must carry the offer's English body text.
		Assert.Contains(Scene.navigateBar.GetComponentsInChildren<UnityEngine.UI.Text>(), t => t.text == "Two more");
	}
}
