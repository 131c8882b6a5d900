// Stand-in for the AndroidStatusBar script, which drives the phone's status bar: there is no
// phone here, so it only holds what was set.
public class AndroidStatusBar
{
    public enum States { Unknown, TranslucentOverContent, Hidden }

    public static bool dimmed;
    public static States statusBarState;
}
