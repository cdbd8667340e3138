using System;
using System.Collections;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// Widens the camera's field of view when the player starts running and narrows it back when
    /// they stop.
    /// </summary>
    [Serializable]
    public class FOVKick
    {
        public float FOVIncrease = 3f;
        public float TimeToChange = 1f;

        private Camera m_Camera;
        private float m_OriginalFov;

        public void Setup(Camera camera)
        {
            m_Camera = camera;
            m_OriginalFov = camera.fieldOfView;
        }

        public IEnumerator FOVKickUp()
        {
            return ChangeTo(m_OriginalFov + FOVIncrease);
        }

        public IEnumerator FOVKickDown()
        {
            return ChangeTo(m_OriginalFov);
        }

        // Moves from wherever the view is, so a kick cut short turns back smoothly.
        private IEnumerator ChangeTo(float fov)
        {
            float start = m_Camera.fieldOfView;
            for (float t = 0f; t < TimeToChange; t += Time.deltaTime)
            {
                m_Camera.fieldOfView = Mathf.Lerp(start, fov, t / TimeToChange);
                yield return null;
            }
            m_Camera.fieldOfView = fov;
        }
    }
}
