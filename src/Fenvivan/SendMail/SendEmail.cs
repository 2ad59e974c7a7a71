/*
 * Opens the device's mail app with a prepared support email. Start puts the localized help label
 * on screen. SendEmailTO builds a body from a fixed build version, a fixed OS name and the
 * device's OS version and model, escapes the subject and body, and opens a mailto link.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Fenvivan.Language;

namespace Fenvivan.SendMail
{
	/// <summary>
	/// Send email.
	/// </summary>
	public class SendEmail : MonoBehaviour
	{
		[SerializeField]
		private Text labelText; 
		private string text_body = "";
		private string email = "support@game-studio.example";

		private void Start()
		{
			labelText.text = ELVOVEXServiceController.getInstance.LanguageWord.home_need_help;
		}

		/// <summary>
		/// Sends the email T.
		/// </summary>
		public void SendEmailTO()
		{
			// The version and OS name are fixed strings, not read from the build or the device.
			string app_version = "1.0.4";
			string os = DeviceOS();
			string os_version = SystemInfo.operatingSystem;
			string model = SystemInfo.deviceModel;
			var title = ELVOVEXServiceController.getInstance.LanguageWord.mail_need_help_title;

			text_body = "Build Version : " + app_version + " \n";
			text_body += "OS : " + os + " \n";
			text_body += "OS Version : " + os_version + " \n";
			// Three line breaks follow the device details, leaving space for the user's own
			// message.
			text_body += "Model : " + model + "\n\n\n";

			string _title = MyEscapeURL(title);
			string _body = MyEscapeURL(text_body);
			Application.OpenURL("mailto:" + email + "?subject=" + _title + "&body=" + _body);
		}
		/// <summary>
		/// My the Escape the URL.
		/// </summary>
		/// <returns>The escape URL.</returns>
		/// <param name="url">URL.</param>
		string MyEscapeURL(string url)
		{
			return WWW.EscapeURL(url).Replace("+", "%20");
		}

		/// <summary>
		/// OS.
		/// </summary>
		/// <returns>The os.</returns>
		private string DeviceOS()
		{
			return "Android";
		}
	}
}
