using System;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// Bobs the camera as the player walks: it sways sideways once a stride and dips once a step,
    /// following Bobcurve (one stride from time 0 to its last key).
    /// </summary>
    [Serializable]
    public class CurveControlledBob
    {
        public float HorizontalBobRange = 0.1f;
        public float VerticalBobRange = 0.1f;
        public AnimationCurve Bobcurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f),
            new Keyframe(1f, 0f), new Keyframe(1.5f, -1f), new Keyframe(2f, 0f));

        private Vector3 m_OriginalCameraPosition;
        private float m_Interval;
        private float m_Cycle;

        public void Setup(Camera camera, float bobBaseInterval)
        {
            m_OriginalCameraPosition = camera.transform.localPosition;
            m_Interval = bobBaseInterval;
        }

        /// <summary>Advances the bob by speed (distance a second) and returns the camera's local position.</summary>
        public Vector3 DoHeadBob(float speed)
        {
            float length = Bobcurve[Bobcurve.length - 1].time;
            m_Cycle = Mathf.Repeat(m_Cycle + speed * Time.deltaTime / m_Interval, length);
            float x = Bobcurve.Evaluate(m_Cycle) * HorizontalBobRange;
            float y = Bobcurve.Evaluate(Mathf.Repeat(m_Cycle * 2f, length)) * VerticalBobRange;
            return m_OriginalCameraPosition + new Vector3(x, y, 0f);
        }
    }
}
