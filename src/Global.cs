/// <summary>
/// State of the current run, shared by every script.
/// </summary>
public class Global {

    public static int score = 0;
    public static bool gamePlaying = false;
}
