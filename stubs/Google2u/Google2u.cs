// Stand-in for the Google2u plug-in's runtime part: the row interface and the base of generated table components.
using UnityEngine;

namespace Google2u
{
    public interface IGoogle2uRow
    {
    }

    public class Google2uComponentBase : MonoBehaviour
    {
    }
}
