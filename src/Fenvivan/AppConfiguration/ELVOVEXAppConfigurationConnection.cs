/*
 * Loads the app's settings from the Parse "AppConfiguration" class once at startup and hands them
 * to the service controller. Awake copies the Parse keys from a MoreGameData resource before the
 * base setup runs. Start queries only when the device reports connectivity, and the async result
 * is kept in a list plus a flag. Update watches that flag on the main thread, then SetValue
 * overlays matching rows onto default settings and destroys the object.
 */
using Parse;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Fenvivan.AppConfiguration
{
    public class ELVOVEXAppConfigurationConnection : ParseInitializeBehaviour
    {
        private bool isAppConfig;
        List<ParseObject> lst_app_config = new List<ParseObject>();

        private MoreGameData Data
        {
            get
            {
                var go = Resources.Load("MoreGameData/MoreGameData") as MoreGameData;
                if (go != null) return go;
                return null;
            }
        }

        public override void Awake()
        {
            MoreGameData go = Data;
            // These are set before base.Awake is called, so they are already in place when it
            // runs.
            applicationID = go.parseInitialize.ApplicationID;
            dotnetKey = go.parseInitialize.DotNetKey;
            base.Awake();
        }

        public void Start()
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                Connection();
            }
            else
            {
                Debug.Log("No Internet to connect to parse");
                // With no connectivity no query is made and the component is removed, so no
                // settings are sent to the controller from here.
                Destroy(this.gameObject);
            }

        }

        void Connection()
        {
            var query = ParseObject.GetQuery("AppConfiguration");

            // The continuation may run off Unity's main thread, so it only stores rows and raises
            // a flag; a faulted query leaves the flag false and nothing is applied.
            query.FindAsync().ContinueWith((t) =>
            {
                if (!t.IsFaulted)
                {
                    var result = t.Result;
                    lst_app_config.AddRange(result.ToList());
                    isAppConfig = true;
                }

            });
        }

        void Update()
        {
            if (isAppConfig)
            {
                // Clearing the flag first means SetValue runs once per completed query.
                isAppConfig = false;
                SetValue();
            }
        }

        void SetValue()
        {
            ELVOVEXAppConfigurationData app_config_data = new ELVOVEXAppConfigurationData();

            // Each getter falls back to the field's current default when no row matches, so
            // numArriveHomeBeforeDisplayInterstitial stays 2 without a row.
            app_config_data.isBannerEnabled = GetValueBool("isBannerEnabled", app_config_data.isBannerEnabled);
            app_config_data.isEnabledInterstitialHomeScreen = GetValueBool("isEnabledInterstitialHomeScreen", app_config_data.isEnabledInterstitialHomeScreen);
            app_config_data.numArriveHomeBeforeDisplayInterstitial = GetValueInt("numArriveHomeBeforeDisplayInterstitial", app_config_data.numArriveHomeBeforeDisplayInterstitial);
            app_config_data.percentageShowingTAPXBanner = GetPercentage("percentageShowingTAPXBanner", app_config_data.percentageShowingTAPXBanner);
            app_config_data.percentageShowingFenvivanInterstitial = GetPercentage("percentageShowingFenvivanInterstitial", app_config_data.percentageShowingFenvivanInterstitial);
            app_config_data.isEnableFacebookButton = GetValueBool("isEnableFacebookButton", app_config_data.isEnableFacebookButton);

            ELVOVEXServiceController.getInstance.SetAppConfigruationData(app_config_data);

            // The object exists only for this one load, so it is destroyed once the settings are
            // handed over.
            Destroy(this.gameObject);
        }

        bool GetValueBool(string property, bool value)
        {
            // Rows are matched by their PropertyName column; if several match, the first one
            // returned wins. A property without a row keeps the given default.
            ParseObject item = lst_app_config.Where(e => e.Get<string>("PropertyName") == property).FirstOrDefault();
            return item != null ? item.Get<bool>("IsEnable") : value;
        }
        int GetValueInt(string property, int value)
        {
            ParseObject item = lst_app_config.Where(e => e.Get<string>("PropertyName") == property).FirstOrDefault();
            // Integer settings are read from the row's "value" column.
            return item != null ? item.Get<int>("value") : value;
        }
        float GetPercentage(string property, float value)
        {
            ParseObject item = lst_app_config.Where(e => e.Get<string>("PropertyName") == property).FirstOrDefault();
            // Percentages are stored as ints in the "Percentage" column and widened to float, so a
            // row holding 70 yields 70f.
            return item != null ? item.Get<int>("Percentage") : value;
        }
    }
}
