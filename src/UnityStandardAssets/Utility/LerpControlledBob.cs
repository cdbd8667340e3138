using System;
using System.Collections;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// The dip of the camera on landing: the offset goes down to BobAmount and back up, each in
    /// BobDuration seconds.
    /// </summary>
    [Serializable]
    public class LerpControlledBob
    {
        public float BobDuration = 0.2f;
        public float BobAmount = 0.1f;

        private float m_Offset;

        public float Offset()
        {
            return m_Offset;
        }

        public IEnumerator DoBobCycle()
        {
            for (float t = 0f; t < BobDuration; t += Time.deltaTime)
            {
                m_Offset = Mathf.Lerp(0f, BobAmount, t / BobDuration);
                yield return null;
            }
            for (float t = 0f; t < BobDuration; t += Time.deltaTime)
            {
                m_Offset = Mathf.Lerp(BobAmount, 0f, t / BobDuration);
                yield return null;
            }
            m_Offset = 0f;
        }
    }
}
