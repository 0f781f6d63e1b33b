// Stand-in for the UI kit's recoverable-view interface: a view that can save its state and restore it
// when it is shown again.
public interface IRecoverable
{
    ContextDataBase SaveContext();

    void LoadContext(ContextDataBase context);
}
