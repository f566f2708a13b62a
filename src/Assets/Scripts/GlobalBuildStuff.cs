/// <summary>
/// Three static build flags, each false unless other code sets it.
/// </summary>
public static class GlobalBuildStuff {
	public static bool isOuya = false;
	public static bool trailerVersion = false;
	public static bool exhibitionMode = false;
}
