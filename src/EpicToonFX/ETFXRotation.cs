/*
 * Spins the transform every frame by rotateVector degrees per second, in local or world space.
 */
using UnityEngine;

namespace EpicToonFX
{
    public class ETFXRotation : MonoBehaviour
    {
        [Header("Rotate axises by degrees per second")]
        public Vector3 rotateVector = Vector3.zero;
        public enum spaceEnum
        {
            Local,
            World
        }
        /// <summary>
        /// Defaults to Local because Local is the zero member of spaceEnum.
        /// </summary>
        public spaceEnum rotateSpace;

        void Start()
        {

        }

        void Update()
        {
            if (rotateSpace == spaceEnum.Local)
            {
                // Scaling by Time.deltaTime keeps the rate independent of frame rate. For example,
                // (0, 90, 0) turns a quarter turn each second.
                transform.Rotate(rotateVector * Time.deltaTime);
            }
            if (rotateSpace == spaceEnum.World)
            {
                transform.Rotate(rotateVector * Time.deltaTime, Space.World);
            }
        }
    }
}
