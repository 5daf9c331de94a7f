/*
 * On first access, pInstance creates one hidden object named "GoogleTranslation" that carries this
 * component; later calls return that same instance.
 */
using UnityEngine;

namespace I2.Loc
{	
	public class CoroutineManager : MonoBehaviour
	{
		static CoroutineManager mInstance = null;
		public static CoroutineManager pInstance
		{
			get {
				if (mInstance==null)
				{
					GameObject instance = new GameObject("GoogleTranslation");
					instance.hideFlags |= HideFlags.HideAndDontSave;
					mInstance = instance.AddComponent<CoroutineManager>();
				}
				
				return mInstance;
			}
		}
	}
}
