/*
 * Spins its transform every frame by rotateVector degrees per second, about local or world axes.
 */
using UnityEngine;

namespace MagicArsenal
{
    public class MagicRotation : MonoBehaviour
    {

        [Header("Rotate axises by degrees per second")]
        public Vector3 rotateVector = Vector3.zero;
        public spaceEnum rotateSpace;

        public enum spaceEnum
        {
            Local,

            World
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            if (rotateSpace == spaceEnum.Local)
            {
                // Scaling by deltaTime keeps the rate independent of frame rate: (0, 90, 0) gives
                // a quarter turn per second about Y.
                transform.Rotate(rotateVector * Time.deltaTime, Space.Self);
            }
            if (rotateSpace == spaceEnum.World)
            {
                transform.Rotate(rotateVector * Time.deltaTime, Space.World);

            }
        }
    }
}
