// Stand-in-only contracts between the Unity stand-in, the other stand-ins and the host (never used by the game).
namespace UnityEngine.StandIn
{
    // Display components: looked up on a placeholder, a blank one is added on first lookup.
    public interface IBlankOnLookup { }

    // What the host's dump prints for a component.
    public interface IDumpText
    {
        string DumpText { get; }
    }

    // A button: while disabled, the host's tap on its object does nothing.
    public interface IButton { }

    // A text field or a list of choices the host can type into.
    public interface ITextInput
    {
        void TypeText(string text);
    }
}
