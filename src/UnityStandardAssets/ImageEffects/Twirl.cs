/*
 * Applies a twirl distortion to the camera image. It passes the angle, centre and radius to the
 * shared ImageEffects.RenderDistortion using this effect's material.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
    [ExecuteInEditMode]
    [AddComponentMenu ("Image Effects/Displacement/Twirl")]
    public class Twirl : ImageEffectBase {
        public Vector2 radius = new Vector2 (0.3F, 0.3F);
        /// <summary>
        /// The inspector limits the angle to between 0 and 360.
        /// </summary>
        [Range (0.0F, 360.0F)]
        public float angle = 50;
        public Vector2 center = new Vector2 (0.5F, 0.5F);

        // Called by camera to apply image effect
        void OnRenderImage (RenderTexture source, RenderTexture destination) {
            ImageEffects.RenderDistortion (material, source, destination, angle, center, radius);
        }
    }
}
