/*
 * A serializable pair of a target and a method name. Execute sends the name to the target's
 * GameObject only in play mode and only when both are set.
 */
using UnityEngine;

namespace I2.Loc
{
	[System.Serializable]
	public class EventCallback
	{
		public MonoBehaviour Target;
		public string MethodName = string.Empty;
		
		public void Execute (Object Sender=null)
		{
			if (HasCallback() && Application.isPlaying)
				Target.gameObject.SendMessage( MethodName, Sender, SendMessageOptions.DontRequireReceiver );
		}
		
		public bool HasCallback ()
		{
			return Target!=null && !string.IsNullOrEmpty(MethodName);
		}
	}
}
