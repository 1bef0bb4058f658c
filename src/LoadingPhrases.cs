/// <summary>
/// Holds a static array of short text phrases, the last one empty.
/// </summary>
public class LoadingPhrases
{
    public static string[] phrases = {
        "Feeding animals",
        "Making Up Clowns",
        "Filling Candies Supply",
        "Raising Tend",
        "Cleaning Circus",
        ""
    };
}
