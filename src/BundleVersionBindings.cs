/// <summary>
/// Holds only an empty protected static GetVersionInfo method.
/// </summary>
public class BundleVersionBindings {

	protected static void GetVersionInfo() {
	}
}
