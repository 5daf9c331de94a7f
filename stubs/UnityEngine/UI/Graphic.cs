// Stand-in for the UnityEngine.UI namespace: the game only imports it, so one empty type makes the using valid.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour { }
}
