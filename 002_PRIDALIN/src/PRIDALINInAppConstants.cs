/// <summary>
/// Holds one compile-time string constant, readable without creating an instance.
/// </summary>
public class PRIDALINInAppConstants
{
    /// <summary>
    /// Const values are inlined into callers at compile time.
    /// </summary>
    public const string ads = "com.jalvario.toddlersbraingame.ads";
}
