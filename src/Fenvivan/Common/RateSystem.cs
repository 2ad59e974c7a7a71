/*
 * Decides when to show a rating prompt, keeping its state in PlayerPrefs between sessions.
 * LogCount reloads the stored state on every call, then either counts uses toward the first prompt
 * or compares today's date with the saved prompt date. ShowRate records today's date and opens a
 * two-button dialog, and Choice stores acceptance and opens the store page. Dates are OLE
 * Automation day numbers, so the day thresholds are plain subtractions.
 */
using System;
using UnityEngine;
using Fenvivan.Language;

namespace Fenvivan.Common
{
    /// <summary>
    /// Rate system.
    /// </summary>
    public class RateSystem : MonoBehaviour
    {
        private bool is_show_first_rate = false;
        private bool is_rate_ready = false;

        private int un_rate_time_count = 0;
        private double date_rated = 0;

        private string android_app_rate_link = "https://play.google.com/store/apps/details?id=YOUR_APP_PACKAGE";
        private string ios_app_id_rate_link = "https://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id=YOUR_APP_STORE_ID&pageNumber=0&sortOrdering=1&type=Purple+Software&mt=8";

        #region First Time rate

        /// <summary>
        /// Counts for show rate or not.
        /// </summary>
        public void LogCount()
        {
            // State is read fresh on every call, so values changed in PlayerPrefs elsewhere take
            // effect at once.
            LoadRateData();

            if (!is_show_first_rate)
            {
                un_rate_time_count++;
                // The count starts at 0 when nothing is saved, so the fifth call shows the first
                // prompt; calls one to four only store the new count.
                if (un_rate_time_count >= 5)
                {
                    is_show_first_rate = true;
                    SaveFirstRate();

                    ShowRate();
                }

                SaveUnRateLogCount();
            }
            else
            {
                // Today is midnight as a whole day number, so the difference from the saved date
                // counts whole days.
                var today_date = System.DateTime.Today.ToOADate();

                if (!is_rate_ready)
                {
                    // ShowRate saves today's date before the answer is known, so declining still
                    // restarts the wait: a prompt declined on day 100 comes back on day 107 or
                    // later.
                    if ((today_date - date_rated) >= 7)
                    {
                        ShowRate();
                    }
                }
                else
                {
                    // After the user accepts, the gap grows to 20 days from the date saved in
                    // Choice.
                    if ((today_date - date_rated) >= 20)
                    {
                        ShowRate();
                    }
                }
            }
        }

        /// <summary>
        /// Shows the rate.
        /// </summary>
        private void ShowRate()
        {
            var word = ELVOVEXServiceController.getInstance.LanguageWord;

            SaveDateRate();

            DialogManager iDialogController = DialogManager.Instance;
            iDialogController.SetLabel(word.rate_decide, word.rate_cancel, string.Empty);
            iDialogController.ShowSelectDialog(word.rate_description, (result) => Choice(result));
        }

        /// <summary>
        /// Choice rate call back.
        /// </summary>
        /// <param name="result">If set to <c>true</c> result.</param>
        private void Choice(bool result)
        {
            if (result)
            {
                is_rate_ready = true;
                SaveRateComplete();

                // The date is saved again at acceptance, so the 20-day wait starts from this
                // moment.
                SaveDateRate();

                Application.OpenURL(android_app_rate_link);
            }
        }

        /// <summary>
        /// Save Count the UN Rate Logging.
        /// </summary>
        private void SaveUnRateLogCount()
        {
            PlayerPrefs.SetInt("ELVOVEX_Rate_Log_Count", un_rate_time_count);
        }

        /// <summary>
        /// Saves the rate complete.
        /// </summary>
        private void SaveRateComplete()
        {
            PlayerPrefs.SetInt("ELVOVEX_Rate_Ready", is_rate_ready ? 1 : 0);
        }

        /// <summary>
        /// Saves the date rate.
        /// </summary>
        private void SaveDateRate()
        {
            date_rated = System.DateTime.Today.ToOADate();
            PlayerPrefs.SetString("ELVOVEX_Date_Rated", date_rated.ToString());
        }

        /// <summary>
        /// Saves the first rate.
        /// </summary>
        private void SaveFirstRate()
        {
            PlayerPrefs.SetInt("ELVOVEX_First_Rate", is_show_first_rate ? 1 : 0);
        }

        /// <summary>
        /// Load the rate data.
        /// </summary>
        private void LoadRateData()
        {
            // A missing key reads as 0, so a fresh install behaves as if the first prompt has not
            // been shown.
            is_show_first_rate = (PlayerPrefs.GetInt("ELVOVEX_First_Rate") == 1) ? true : false;
            if (is_show_first_rate)
            {
                is_rate_ready = (PlayerPrefs.GetInt("ELVOVEX_Rate_Ready") == 1) ? true : false;
                var load_date_rated = PlayerPrefs.GetString("ELVOVEX_Date_Rated");
                if (load_date_rated != string.Empty)
                {
                    // The string is parsed as a long, which matches the whole day numbers that
                    // SaveDateRate writes from DateTime.Today.
                    date_rated = long.Parse(load_date_rated);
                }
                else
                {
                    // With no saved date, today is used, so no later-prompt check can pass on the
                    // same day.
                    date_rated = System.DateTime.Today.ToOADate();
                }
            }
            else
            {
                // The use count is only loaded before the first prompt; after that it is neither
                // read nor changed.
                un_rate_time_count = PlayerPrefs.GetInt("ELVOVEX_Rate_Log_Count");
            }
        }
        #endregion
    }
}
