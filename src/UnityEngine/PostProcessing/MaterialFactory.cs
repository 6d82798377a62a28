/*
 * Caches one material per shader name so that repeated requests reuse it. Get finds the shader,
 * creates a material hidden from saving and stores it. Dispose destroys every cached material and
 * empties the cache, after which Get builds new ones.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.PostProcessing
{
    using MaterialMap = Dictionary<string, Material>;

    public sealed class MaterialFactory : IDisposable
    {
        MaterialMap m_Materials;

        public MaterialFactory()
        {
            m_Materials = new MaterialMap();
        }

        /// <summary>
        /// Gets a material from a shader. Creates it if none are available.
        /// </summary>
        /// <param name="shaderName">The name of the shader</param>
        /// <returns>A material</returns>
        public Material Get(string shaderName)
        {
            Material material;

            if (!m_Materials.TryGetValue(shaderName, out material))
            {
                var shader = Shader.Find(shaderName);
                // A missing shader throws instead of caching anything, so a later call retries the
                // lookup.
                if (shader == null)
                    throw new ArgumentException(string.Format("Shader not found ({0})", shaderName));

                material = new Material(shader)
                {
                    name = string.Format("PostFX - {0}", shaderName.Substring(shaderName.LastIndexOf("/") + 1)),
                    hideFlags = HideFlags.DontSave
                };

                m_Materials.Add(shaderName, material);
            }

            return material;
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // Clear all materials
            var enumerator = m_Materials.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var kvp = enumerator.Current;
                // Materials flagged DontSave are not cleaned up with the scene, so each one is
                // passed to GraphicsUtils.Destroy here.
                GraphicsUtils.Destroy(kvp.Value);
            }

            // Clear cache
            m_Materials.Clear();
        }
    }
}
