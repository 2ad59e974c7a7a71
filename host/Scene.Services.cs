// The scene's service object: ELVOVEXServiceController with the MoPub, in-app purchase and rate components, the HUD and
// home it updates for Batch offers, and the navigate bar that shows an offer's title and message.
using Fenvivan.Advertise;
using Fenvivan.Common;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
	static partial void BuildServices()
	{
		// The bar slides in over every screen; its panel shows only while an offer's message is up.
		GameObject bar = Obj("NavigateBar", layerHome.transform.parent);
		navigateBar = Add<ELVOVEXNavigateBar>(bar);
		GameObject panel = Obj("Panel", bar.transform, false);
		Set(navigateBar, "textTitle", Text("Title", panel.transform));
		Set(navigateBar, "textCenter", Text("Message", panel.transform));
		Set(navigateBar, "panel", (RectTransform)panel.transform);

		GameObject services = Obj("ServiceController", null);
		ELVOVEXServiceController controller = Add<ELVOVEXServiceController>(services);
		controller.mopubService = Add<ELVOVEXMopubService>(Obj("MopubService", services.transform));
		controller.rateSystem = Add<RateSystem>(Obj("RateSystem", services.transform));
		Set(controller, "_inAppPurchaseService", Add<InAppPurchaseService>(Obj("InAppPurchaseService", services.transform)));
		Set(controller, "gameController", hud);
		Set(controller, "home", home);
		Set(controller, "navigateBar", navigateBar);
		// Play Games sign-in listener, on its own scene object.
		Add<GameCenterService>(Obj("GameCenterService", services.transform));
	}
}
