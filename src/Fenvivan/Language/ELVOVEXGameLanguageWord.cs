/*
 * Holds every player-facing text of the game as public string fields and fills them in one of two
 * languages. The constructor and ChangeLanguague both go through a switch on LanguageType to
 * SetToEnglish or SetToFrench. Each of those assigns every field, so switching between English and
 * French leaves no text from the other language behind. The object is changed in place: code
 * holding a reference reads the new texts on its next access, but text already copied into UI
 * labels keeps its old value until it is set again. A LanguageType other than these two matches no
 * case and leaves all fields as they were, which right after construction means null.
 */
using UnityEngine;

namespace Fenvivan.Language{
	/// <summary>
	/// Fields are grouped by the screen or feature named in the group comments. A new text needs a
	/// field plus an assignment in both SetToEnglish and SetToFrench. If it is assigned in only one
	/// of them, switching to the other language keeps the previous language's value; if it is
	/// assigned in neither, it stays null.
	/// </summary>
	public class ELVOVEXGameLanguageWord {

		// main dialog
		public string dialog_no_internet_connection;
		public string dialog_native_ok, dialog_native_cancel;
		// synchronise dialog
		public string synchronise_title, synchronise_message;
		public string synchronise_cancel, synchronise_agree;

		// alert text
		public string confirm_exit;

		// Notification 1
		public string noti_1_body_1, noti_1_body_2, noti_1_body_3, noti_1_body_4;
		// Notification 2
		public string noti_2_body_1, noti_2_body_2, noti_2_body_3;
		// Notification 3
		public string noti_3_body_1, noti_3_body_2, noti_3_body_3;

		// Email
		public string home_need_help;
		public string mail_need_help_title;

		// Home
		public string home_facebook_login;
		public string home_facebook_leaderboard;

		// Setting
		public string setting_sound_music, setting_sound_fx, setting_tutorial;
		public string setting_notification, setting_credits;
		/// <summary>
		/// Label for the restore action plus the two result messages shown after it succeeds or
		/// fails.
		/// </summary>
		public string setting_restauration, setting_restauration_success, setting_restauration_failed;

		// Map
		public string map_coming_soon, map_marathon_level, map_complete;

		// Tutorial
		public string tutorial_well_done, tutorial_finish;
		public string tutorial_jump_step1, tutorial_jump_step2;
		public string tutorial_reverce_step1, tutorial_reverce_step2, tutorial_reverce_step3, tutorial_reverce_step4;
		public string tutorial_idle_step1, tutorial_idle_step2;

		public string tutorial_piston_step1, tutorial_piston_step2, tutorial_piston_step3;

		public string tutorial_sawer_step1;

		public string tutorial_hammer_step1, tutorial_hammer_step2, tutorial_hammer_step3;

		public string tutorial_lift_step1, tutorial_lift_step2, tutorial_lift_step3, tutorial_lift_step4;

		// FB Leaderboard
		public string fb_level, fb_levels, fb_ask_publish_permission;
		public string fb_ask_friend_permission;

		// Continue Scene
		public string continue_restart_from_beginning;
		public string continue_play_video_for_restart_last_check_point;
		public string continue_play_video_for_bonus_stock;
		public string continue_purchase_for_restart_last_check_point;
		public string continue_purchase_stock_and_restart_from_beginning;

		// Winning
		public string winning_well_done;
		public string winning_sharing_facebook;

		// Rate
		public string rate_description;
		public string rate_decide, rate_cancel;

		// MoreGame
		public string moregame_not_available;

		// ELVOVEX banner
		public string elvovex_banner_left_text;
		public string elvovex_banner_no_internet;



		/// <summary>
		/// The fields are filled before the constructor returns, so an instance built with ENGLISH
		/// or FRENCH can be read at once without a separate setup call.
		/// </summary>
		public ELVOVEXGameLanguageWord(LanguageType language){
			ChangeLanguague (language);
		}

		/// <summary>
		/// Can be called again at any time on the same instance, and each call overwrites the
		/// fields wholesale. For example, ENGLISH then FRENCH turns dialog_native_cancel from
		/// "Cancel" into "Annuler", while dialog_native_ok stays "Ok" because both languages use
		/// the same text.
		/// </summary>
		public void ChangeLanguague(LanguageType language){
			switch (language) {
			case LanguageType.ENGLISH:
				SetToEnglish ();
				break;
			case LanguageType.FRENCH:
				SetToFrench ();
				break;
			}
		}

		/// <summary>
		/// Assigns English text to every field. The order of the assignments does not matter, since
		/// no value is built from another field.
		/// </summary>
		private void SetToEnglish(){
			dialog_no_internet_connection = "No Internet Connection";
			dialog_native_ok = "Ok";
			dialog_native_cancel = "Cancel";
			synchronise_title = "SYNCHRONISE DATA";
			synchronise_message = "We have detected another progression do you want to synchronise?";
			synchronise_agree = "Restore";
			synchronise_cancel = "Keep";
			confirm_exit = "Are you sure that you want to exit Boru ?";
			noti_1_body_1 = "If you finished eating, now go run with Boru.";
			noti_1_body_2 = "Time for a break? Relax with Boru!";
			noti_1_body_3 = "Retry some Ninja Runs before diner?";
			noti_1_body_4 = "Boru is in the starting blocks";
			noti_2_body_1 = "Finished lunch? Now go for a run with Boru.";
			noti_2_body_2 = "Finished your snack? Now go for a run with Boru.";
			noti_2_body_3 = "Finished your diner? Now go for a run with Boru.";
			noti_3_body_1 = "A final Run with Boru?";
			noti_3_body_2 = "A final Run with Boru?";
			noti_3_body_3 = "A final Run with Boru?";
			home_need_help = "Need Help?";
			mail_need_help_title = "I need help on BORU";
			home_facebook_login = "Facebook Login";
			home_facebook_leaderboard = "Facebook Leaderboard";
			setting_sound_music = "SOUND MUSIC";
			setting_sound_fx = "SOUND FX";
			setting_tutorial = "TUTORIAL";
			setting_notification = "NOTIFICATION";
			setting_credits = "CREDITS";
			setting_restauration = "Restoration";
			setting_restauration_success = "Restoration Completed";
			setting_restauration_failed = "Restoration Failed";
			map_coming_soon = "Coming Soon";
			map_marathon_level = "Marathon level";
			map_complete = "Complete";
			tutorial_well_done = "Well done!";
			tutorial_finish = "You finished this tutorial";
			tutorial_jump_step1 = "Tap to jump";
			tutorial_jump_step2 = "Hold to jump higher.";
			tutorial_reverce_step1 = "Tap and hold to run on the ceiling.";
			tutorial_reverce_step2 = "Release to go back on the floor.";
			tutorial_reverce_step3 = "Well done. running on the ceiling consume powers, be careful.";
			tutorial_reverce_step4 = "This is a power gem, collect them to refill your progress bar.";
			tutorial_idle_step1 = "Hold the action button to stop and wait for the platform to come nearby.";
			tutorial_idle_step2 = "This is a power gem, collect them to refill your gauge.";
			// The "\n" splits the message across two lines in the label. The French texts for the
			// piston, hammer and lift first steps also contain one, so labels showing them need
			// room for two lines.
			tutorial_piston_step1 = "This is a piston, it's moving up and down.\nFor now it's blocking the way.";
			tutorial_piston_step2 = "Activate the switch.";
			tutorial_piston_step3 = "The piston will start moving and you will be able to continue.";
			tutorial_sawer_step1 = "Be carefull, jump above the sawer!";
			tutorial_hammer_step1 = "This is a hammer, it's moving right and left.\nFor now it's blocking the way.";
			tutorial_hammer_step2 = "Activate the switch.";
			tutorial_hammer_step3 = "The hammer will start moving and you will be able to continue.";
			tutorial_lift_step1 = "This is a lift, it's moving up and down.\nFor now it’s not moving.";
			tutorial_lift_step2 = "Activate the switch.";
			tutorial_lift_step3 = "The lift will start moving and you will be able to continue.";
			tutorial_lift_step4 = "Maintain the action button to stop and wait for the platform to reach upper ground.";
			// Short words rather than full sentences, so they can be combined with a number by
			// whatever displays them.
			fb_level = "level";
			fb_levels = "levels";
			fb_ask_friend_permission = "Do you want to see your friends progress?";
			fb_ask_publish_permission = "Do you want your score to be shared and compete with your friends?";
			continue_restart_from_beginning = "Restart";
			continue_play_video_for_restart_last_check_point = "Watch a video to continue from the last check point.";
			continue_play_video_for_bonus_stock = "Watch a video to win 1 Power Ball";
			continue_purchase_for_restart_last_check_point = "Purchase a continue.";
			continue_purchase_stock_and_restart_from_beginning = "Purchase 5 Power Balls.";
			winning_well_done = "Well done";
			winning_sharing_facebook = "Share on Facebook";
			// rate_decide and rate_cancel are the two button texts for this prompt.
			rate_description = "May you take a moment to rate us?";
			rate_decide = "Ok";
			rate_cancel = "Later";
			moregame_not_available = "Come back later...";
			elvovex_banner_left_text = "Free to Play";
			elvovex_banner_no_internet = "Connect to Internet to save on the Cloud...";
		}

		/// <summary>
		/// Assigns French text to the same full set of fields as SetToEnglish. Several tutorial
		/// steps share one sentence here, such as the switch instruction used for the piston,
		/// hammer and lift, just as in the English version.
		/// </summary>
		private void SetToFrench(){
			dialog_no_internet_connection = "Pas de connection internet";
			dialog_native_ok = "Ok";
			dialog_native_cancel = "Annuler";
			synchronise_title = "SYNCHRONISATION";
			synchronise_message = "Nous avons détecté une progression plus avancée, voulez-vous faire une synchronisation?";
			synchronise_agree = "Restaurer";
			synchronise_cancel = "Garder";
			confirm_exit = "Voulez-vous quitter le jeu Boru ?";
			noti_1_body_1 = "Une chasse aux icones après déjeuner?";
			noti_1_body_2 = "Une petite pause avec Boru?";
			noti_1_body_3 = "Réessayer Boru avant le diner?";
			noti_1_body_4 = "Boru vous attends...";
			noti_2_body_1 = "Votre cerveau a faim, donnez lui Boru";
			noti_2_body_2 = "Votre cerveau a faim, donnez lui Boru";
			noti_2_body_3 = "Votre cerveau a faim, donnez lui Boru";
			noti_3_body_1 = "Courage, Boru n'est pas si dur!";
			noti_3_body_2 = "Courage, Boru n'est pas si dur!";
			noti_3_body_3 = "Courage, Boru n'est pas si dur!";
			home_need_help = "Besoin d'aide?";
			mail_need_help_title = "Besoin d'aide sur BORU";
			home_facebook_login = "Facebook login";
			home_facebook_leaderboard = "Facebook leaderboard";
			setting_sound_music = "Musique";
			setting_sound_fx = "SONS";
			setting_tutorial = "TUTORIEL";
			setting_notification = "NOTIFICATION";
			setting_credits = "CREDITS";
			setting_restauration = "Restauration";
			setting_restauration_success = "Restauration terminée";
			setting_restauration_failed = "Restauration échouée";
			map_coming_soon = "Prochainement";
			map_marathon_level = "Marathon";
			map_complete = "TERMINE";
			tutorial_well_done = "Bravo!";
			tutorial_finish = "Vous avez fini ce tutoriel";
			tutorial_jump_step1 = "Touchez pour sauter";
			tutorial_jump_step2 = "Maintenez pour sauter plus haut.";
			tutorial_reverce_step1 = "Maintenez le saut pour courrir au plafond.";
			tutorial_reverce_step2 = "Relachez pour revenir au sol.";
			tutorial_reverce_step3 = "Bravo. Courir au plafond consomme vos pouvoirs. Attention.";
			tutorial_reverce_step4 = "Voici un Pouvoir, collectez le pour recharger votre jauge.";
			tutorial_idle_step1 = "Maintenez le bouton d'action pour vous arrêter et attendre la plateforme";
			tutorial_idle_step2 = "Voici un Pouvoir, collectez le pour recharger votre jauge.";
			tutorial_piston_step1 = "Voici un piston, il bouge de haut en bas.\n Utilisez le bouton action pour attendre et passer au bon moment.";
			tutorial_piston_step2 = "Activez l'interrupteur.";
			tutorial_piston_step3 = "Le piston va bouger et vous pourrez passer.";
			tutorial_sawer_step1 = "Sautez par dessus la scie!";
			tutorial_hammer_step1 = "Voici un marteau il va se balancer.\nIl vous bloque le passage.";
			tutorial_hammer_step2 = "Activez l'interrupteur.";
			tutorial_hammer_step3 = "Quand Le marteau bougera, vous pourrez passer.";
			tutorial_lift_step1 = "Voici un ascenseur, il bouge de haut en bas.\nMaintenant, il est immobile.";
			tutorial_lift_step2 = "Activez l'interrupteur.";
			tutorial_lift_step3 = "L'ascenseur va monter. Sautez dessus pour continuer.";
			tutorial_lift_step4 = "Maintenez le bouton d'action pour attendre pendant que l'ascenseur monte.";
			fb_level = "niveau";
			fb_levels = "niveaux";
			fb_ask_friend_permission = "Voulez-vous voir la progression de vos amis?";
			fb_ask_publish_permission = "Voulez-vous que votre score soit publié et rivaliser avec vos amis?";
			continue_restart_from_beginning = "Recommencer";
			continue_play_video_for_restart_last_check_point = "Voir une VIDEO pour continuer depuis le checkpoint.";
			continue_play_video_for_bonus_stock = "Voir une VIDEO pour gagner un pouvoir";
			continue_purchase_for_restart_last_check_point = "Acheter un continue pour reprendre depuis le checkpoint.";
			continue_purchase_stock_and_restart_from_beginning = "Acheter 5 pouvoirs.";
			winning_well_done = "Bravo";
			winning_sharing_facebook = "Partager Sur Facebook";
			rate_description = "Voulez-vous prendre un moment pour noter le jeu?";
			rate_decide = "Oui";
			rate_cancel = "Plus tard";
			moregame_not_available = "Revenez plus tard...";
			elvovex_banner_left_text = "Gratuit";
			elvovex_banner_no_internet = "Connection requise pour pouvoir sauvegarder sur le cloud...";
		}
	}
}
