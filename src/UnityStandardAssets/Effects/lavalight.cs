using System;
using UnityEngine;

namespace UnityStandardAssets.Effects
{
    /// <summary>
    /// Flickers the light's brightness and drifts its position, both driven by Perlin noise sampled
    /// along time.
    /// </summary>
    public class lavalight : MonoBehaviour
    {
        private float m_Rnd;
        private Light m_Light;
        private bool m_Burning = true;


        // Use this for initialization
        private void Start()
        {
            // pick a random number for use with the perlin randomness of the light
            m_Rnd = UnityEngine.Random.value*100;
            m_Light = GetComponent<Light>();
        }


        // Update is called once per frame
        private void Update()
        {
            if (m_Burning)
            {
                // make the light flicker a bit, with some quite random turbulence values
                m_Light.intensity = 4.0f*Mathf.PerlinNoise (m_Rnd + Time.time, m_Rnd + 1 + (Time.time*1));
                // Each axis uses its own noise offset and twice the time rate; subtracting 0.5
                // keeps the drift within about ±0.5 around one unit up.
                float tx = (Mathf.PerlinNoise (m_Rnd + (Time.time*2), m_Rnd + 1 + (Time.time*2)) - 0.5f);
                float ty = (Mathf.PerlinNoise (m_Rnd + 2 + (Time.time*2), m_Rnd + 3 + (Time.time*2)) - 0.5f);
                float tz = (Mathf.PerlinNoise (m_Rnd + 4 + (Time.time*2), m_Rnd + 5 + (Time.time*2)) - 0.5f);
                transform.localPosition = Vector3.up + new Vector3 (tx, ty, tz)*1.0f;
            }                
        }
    }
}
