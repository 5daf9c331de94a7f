// Stand-in for the UnityEngine.EventSystems namespace: the game only imports it, so one empty type makes the using valid.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}
