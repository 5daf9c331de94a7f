// Stand-in for Standard Assets' AutoCam camera rig: eases its transform toward the target each LateUpdate; no target, no following.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public class AutoCam : MonoBehaviour
    {
        private Transform m_Target;
        private float m_MoveSpeed = 3f;

        public virtual void SetTarget(Transform newTransform)
        {
            m_Target = newTransform;
        }

        void LateUpdate()
        {
            if (m_Target == null)
                return;
            transform.position = Vector3.Lerp(transform.position, m_Target.position, Time.deltaTime * m_MoveSpeed);
        }
    }
}
