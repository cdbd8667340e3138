/*
 * Makes a light flicker and drift every frame using Perlin noise. Intensity follows noise scaled
 * to roughly 0–8. Local position wobbles around one unit above the parent by up to about half a
 * unit on each axis.
 */
using System;
using UnityEngine;


namespace UnityStandardAssets.Effects
{
    public class firelightnodisable8intensity : MonoBehaviour
    {
    

        private float m_Rnd;     
        private Light m_Light;
        private bool m_Burning = true;
        


        private void Start()
        {
                      

            // A random start point of 0–100 gives each instance its own stretch of the noise
            // field, so copies flicker differently.
            m_Rnd = UnityEngine.Random.value*100;

            m_Light = GetComponent<Light>();

        }

		void Update()
		{
                        
                if(m_Burning)
                {

                m_Light.intensity = 8*(Mathf.PerlinNoise(m_Rnd + Time.time, m_Rnd + 1 + Time.time*1));
                float off_y = ((Mathf.PerlinNoise(m_Rnd + Time.time*2, m_Rnd + 1+Time.time*2))-0.5f);
                // Each axis uses different noise offsets and sampling twice as fast as the
                // intensity, so the three axes move independently.
                float off_x = ((Mathf.PerlinNoise(m_Rnd + 2 + Time.time*2, m_Rnd + 3 + Time.time*2))-0.5f);
                float off_z = ((Mathf.PerlinNoise(m_Rnd + 4 + Time.time*2, m_Rnd + 5 + Time.time*2))-0.5f);
                transform.localPosition = Vector3.up + new Vector3(off_x, off_y, off_z)*1;

                }
            


		}

    }
}
