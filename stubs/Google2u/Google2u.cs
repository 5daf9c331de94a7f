// Stand-in for the Google2u plug-in's runtime part: the row and table interfaces and the base of generated table components.
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
    public interface IGoogle2uRow
    {
        string GetStringData(string in_colID);
    }

    public interface IGoogle2uDB
    {
        IGoogle2uRow GetGenRow(string in_RowString);
    }

    public class Google2uComponentBase : MonoBehaviour
    {
        public virtual void AddRowGeneric(List<string> input)
        {
        }

        public virtual void Clear()
        {
        }
    }
}
