// Stand-in for UnityEngine.Events.UnityAction: the parameterless callback type of the anti-cheat detector's StartDetection.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
