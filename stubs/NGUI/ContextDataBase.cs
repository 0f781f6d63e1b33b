// Stand-in for the UI kit's saved-state base: what a recoverable view (a window, a scroll view) hands
// out when asked to save its state and takes back to restore it.
public class ContextDataBase
{
}
