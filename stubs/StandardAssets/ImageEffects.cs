// Stand-in for the ImageEffectBase and ImageEffects helpers of Unity's Standard Assets, which the
// Twirl and Vortex effects build on. No pixels are bent: the settings go to the material and the
// source is copied into the destination.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class ImageEffectBase : MonoBehaviour
    {
        public Shader shader;
        Material effectMaterial;

        /// <summary>
        /// Made from the shader on first use.
        /// </summary>
        public Material material
        {
            get
            {
                if (effectMaterial == null) effectMaterial = new Material(shader);
                return effectMaterial;
            }
        }
    }

    public static class ImageEffects
    {
        public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
        {
            material.SetFloat("_Angle", angle);
            material.SetVector("_Center", center);
            material.SetVector("_Radius", radius);
            Graphics.Blit(source, destination, material);
        }
    }
}
