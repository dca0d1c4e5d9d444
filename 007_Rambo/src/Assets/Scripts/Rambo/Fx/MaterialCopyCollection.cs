/*
 * Caches instantiated copies of materials so that each pair of source material and optional
 * replacement shader is instantiated at most once. Get builds a copy through CreateCopy on the
 * first request for a pair and returns the cached copy on every later request. GetExisting gathers
 * every copy made so far for one source material. Remove drops all cache entries for that source
 * material. The baseMaterial argument must not be null in Get or GetExisting, because the
 * dictionary lookups throw on a null key.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Rambo.Fx
{
    public class MaterialCopyCollection
    {
        /// <summary>
        /// Copies that keep the source material's own shader, keyed by source material.
        /// </summary>
        private readonly Dictionary<Material, Material> _defaultShaderCopies = new Dictionary<Material, Material>();
        /// <summary>
        /// Copies with a replacement shader: source material, then shader, then copy.
        /// </summary>
        private readonly Dictionary<Material, Dictionary<Shader, Material>> _customShaderCopies = new Dictionary<Material, Dictionary<Shader, Material>>();

        /// <summary>
        /// A null customShader selects the plain-copy cache, so Get(m) and Get(m, s) never return
        /// the same object.
        /// </summary>
        public Material Get(Material baseMaterial, Shader customShader = null)
        {
            if (customShader == null)
            {
                if (_defaultShaderCopies.ContainsKey(baseMaterial))
                {
                    return _defaultShaderCopies[baseMaterial];
                }
                // The assignment expression yields the stored copy, so it is cached and returned
                // in one step.
                return _defaultShaderCopies[baseMaterial] = CreateCopy(baseMaterial, null);
            }

            if (!_customShaderCopies.ContainsKey(baseMaterial))
            {
                // The inner dictionary is created the first time a source material is paired with
                // any shader.
                _customShaderCopies[baseMaterial] = new Dictionary<Shader, Material>();
            }
            if (!_customShaderCopies[baseMaterial].ContainsKey(customShader))
            {
                var copy = CreateCopy(baseMaterial, customShader);
                _customShaderCopies[baseMaterial][customShader] = copy;
                return copy;
            }

            return _customShaderCopies[baseMaterial][customShader];
        }

        /// <summary>
        /// Returns a new list that holds the plain copy first, if any, then the shader copies in
        /// dictionary order. It is empty when nothing has been made yet.
        /// </summary>
        public IEnumerable<Material> GetExisting(Material baseMaterial)
        {
            var list = new List<Material>();
            if (_defaultShaderCopies.ContainsKey(baseMaterial))
            {
                list.Add(_defaultShaderCopies[baseMaterial]);
            }
            if (_customShaderCopies.ContainsKey(baseMaterial))
            {
                list.AddRange(_customShaderCopies[baseMaterial].Values);
            }
            return list;
        }

        /// <summary>
        /// The copy's name is the source name plus "-COPY". Name-based lookups elsewhere can
        /// therefore still match the copy by substring.
        /// </summary>
        private Material CreateCopy(Material baseMaterial, Shader customShader)
        {
            var copy = Object.Instantiate(baseMaterial);
            copy.name = baseMaterial.name + "-COPY";
            if (customShader != null)
            {
                copy.shader = customShader;
            }
            return copy;
        }

        /// <summary>
        /// A null argument returns early, because Dictionary.ContainsKey throws on a null key.
        /// </summary>
        public void Remove(Material baseMaterial)
        {
            if (baseMaterial == null)
            {
                return;
            }
            if (_defaultShaderCopies.ContainsKey(baseMaterial))
            {
                _defaultShaderCopies.Remove(baseMaterial);
            }
            if (_customShaderCopies.ContainsKey(baseMaterial))
            {
                _customShaderCopies.Remove(baseMaterial);
            }
        }
    }
}
