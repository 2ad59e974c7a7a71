/// <summary>
/// Callback of the ELVOVEXFacebookService requests.
/// </summary>
public delegate void ELVOVEXFacebookDelegate(ELVOVEXFacebookResult result);
