/*
 * Fades the Light on its GameObject in a straight line to zero over life seconds, and optionally
 * destroys the object once it is dark.
 */
using UnityEngine;
namespace MagicArsenal
{
    public class MagicLightFade : MonoBehaviour
    {
        [Header("Seconds to dim the light")]
        public float life = 0.2f;
        public bool killAfterLife = true;
        private Light li;
        private float initIntensity;

        void Start()
        {
            if (gameObject.GetComponent<Light>())
            {
                li = gameObject.GetComponent<Light>();
                initIntensity = li.intensity;
            }
            else
            {
                print("No light object found on " + gameObject.name);
            }

        }

        void Update()
        {
            if (gameObject.GetComponent<Light>())
            {
                // Intensity drops by initIntensity every life seconds. For example, an intensity
                // of 4 with a life of 0.2 loses 20 per second and reaches 0 after 0.2 s.
                li.intensity -= initIntensity * (Time.deltaTime / life);
                if (killAfterLife == true && li.intensity <= 0.0f)
                {
                    Destroy(gameObject);
                }
            }
        }
    }
}
