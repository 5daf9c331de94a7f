// Stand-in for I2 Localization's ResourceManager: the shared holder of registered asset-bundle loaders.
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    public interface IResourceManager_Bundles
    {
    }

    public class ResourceManager : MonoBehaviour
    {
        private static ResourceManager mInstance;

        public List<IResourceManager_Bundles> mBundleManagers = new List<IResourceManager_Bundles>();

        public static ResourceManager pInstance
        {
            get
            {
                // Unlike I2 Localization, this stub does not look for an existing ResourceManager
                // in the scene first.
                if (mInstance == null)
                {
                    GameObject go = new GameObject("I2ResourceManager");
                    mInstance = go.AddComponent<ResourceManager>();
                    DontDestroyOnLoad(go);
                }
                return mInstance;
            }
        }
    }
}
