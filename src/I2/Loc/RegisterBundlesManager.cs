using UnityEngine;
using System.Collections.Generic;
#if !UNITY_3_5
using System.Linq;
#endif

namespace I2.Loc
{
	public class RegisterBundlesManager : MonoBehaviour, IResourceManager_Bundles
	{
		public void OnEnable ()
		{
			if (!ResourceManager.pInstance.mBundleManagers.Contains(this))
				ResourceManager.pInstance.mBundleManagers.Add(this);
		}
		
		public void OnDisable ()
		{
			ResourceManager.pInstance.mBundleManagers.Remove(this);
		}
		
		public T LoadFromBundle <T>( string path ) where T : Object
		{
	 		return default(T);
		}
	}
}
