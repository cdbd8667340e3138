// Stand-in for BeautifulDissolves.Dissolve, an asset-store shader effect that dissolves a model
// away or back. Here it runs its dissolve amount (0 = whole, 1 = gone) over dissolveTime seconds
// and logs start and end.
using System.Collections;
using UnityEngine;

namespace BeautifulDissolves
{
    public class Dissolve : MonoBehaviour
    {
        public float dissolveTime = 3f;
        public float amount;

        public void TriggerDissolve() { Run(1f); }
        public void TriggerReverseDissolve() { Run(0f); }

        void Run(float target)
        {
            StopAllCoroutines();
            amount = 1f - target;
            Debug.Log("Dissolve " + name + ": " + (target > 0 ? "dissolving" : "reverse dissolving"));
            StartCoroutine(Fade(target));
        }

        IEnumerator Fade(float target)
        {
            float from = amount, t = 0f;
            while (t < dissolveTime)
            {
                t += Time.deltaTime;
                amount = Mathf.Lerp(from, target, dissolveTime > 0 ? t / dissolveTime : 1f);
                yield return null;
            }
            amount = target;
            Debug.Log("Dissolve " + name + ": amount " + amount);
        }
    }
}
