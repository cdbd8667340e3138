using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class FireLightnodisable : MonoBehaviour
    {
        private float m_Rnd;             // Used for the random range that the flames move in
                                         // it is assigned only when the script starts

        private Light m_Light;           // Reference to the light component

        private bool m_Burning = true;   // Whether or not the flames are burning

        private void Start()
        {
           // Random start offset of 0 to 100 into the noise, so several fire lights don't flicker
           // or sway in step.
           m_Rnd = Random.value*100;
            m_Light = GetComponent<Light>(); // Assign "m_Light" as the Light component on this gameobject
        }

        private void Update()
        {
            if (m_Burning)
            {

                      // begin flames flickering
                m_Light.intensity = 4*Mathf.PerlinNoise(m_Rnd + Time.time, (m_Rnd+1) + Time.time*1);
           
                // Add a sway to the flames
                float t1 = (Mathf.PerlinNoise(m_Rnd + Time.time *2, m_Rnd+1 + Time.time*2) - .5f);
                float t2 = (Mathf.PerlinNoise(m_Rnd + 2+Time.time *2, m_Rnd+3 + Time.time*2) - .5f);
                float t3 = (Mathf.PerlinNoise(m_Rnd + 4+Time.time *2, m_Rnd+5 + Time.time*2) - .5f);
                // Each offset is roughly -0.5 to 0.5, so the light wanders about half a unit
                // around one unit above its parent, overwriting localPosition every frame.
                transform.localPosition = Vector3.up+ new Vector3(t1, t2, t3)*1;

            }
            
        }
    }
}
