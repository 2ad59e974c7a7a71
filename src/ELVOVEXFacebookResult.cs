using System.Collections.Generic;

/// <summary>
/// Outcome of an ELVOVEXFacebookService request; UserFriens is null unless friends were fetched.
/// </summary>
public class ELVOVEXFacebookResult
{
    public bool IsSuccessful { get; private set; }
    public IList<ELVOVEXFacebookUser> UserFriens { get; private set; }

    public ELVOVEXFacebookResult(bool isSuccessful) : this(isSuccessful, null)
    {
    }

    public ELVOVEXFacebookResult(bool isSuccessful, IList<ELVOVEXFacebookUser> userFriends)
    {
        IsSuccessful = isSuccessful;
        UserFriens = userFriends;
    }
}
