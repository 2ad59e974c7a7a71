namespace Fenvivan.Language{
	/// <summary>
	/// The game's text languages; ENGLISH is the default value.
	/// </summary>
	public enum LanguageType {
		ENGLISH,
		FRENCH
	}
}
