/*
 * Controls how one map object renders. It keeps the renderer's material array as the base material
 * plus extra materials toggled in and out by name. It swaps the first slot for shader-variant
 * copies from a static MaterialCopyCollection, pulses a colour on that slot in Update, and plays a
 * timed selection effect made of an animation clip, an added select material and a glow component.
 * SetDisableFactor writes a float to every related material. Because the collection is static,
 * helpers sharing a base material and shader share one copy, and OnDestroy drops that base
 * material's cached copies for all of them.
 */
using System.Collections;
using System.Linq;
using Assets.Scripts.Rambo.Fx;
using Elravan.Log;
using Rambo.Views.Behaviours;
using UnityEngine;

namespace Rambo.Fx
{
    public class RenderHelper : MonoBehaviour
    {
        /// <summary>
        /// Static, so every RenderHelper reuses the same copies per base material and shader.
        /// </summary>
        private static readonly MaterialCopyCollection _copyCollection = new MaterialCopyCollection(); 

        [SerializeField] private Renderer _renderer;
        [SerializeField] private Material _baseMaterial;
        [SerializeField] private GameObject _scalableParent;

        private float _changePerSecond = 0.7f;
        private Color _color1;
        private Color _color2;
        /// <summary>
        /// Zero means no pulse; any positive value means Update is animating.
        /// </summary>
        private float _t;
        /// <summary>
        /// Once set, Update stops pulsing for good; nothing in this class sets it back to false.
        /// </summary>
        private bool _wasFailed;
        /// <summary>
        /// Built lazily by Materials from _baseMaterial, then replaced wholesale by the Materials
        /// setter.
        /// </summary>
        private Material[] _materials;

        private Animation _selectAnimation;
        private BuildingGlowFactor _buildingGlow;

        /// <summary>
        /// Pending DisableAnimation coroutine, kept so a new selection can cancel it.
        /// </summary>
        private IEnumerator _disableAnimation;

        public void Init(Renderer renderer, Material material)
        {
            _renderer = renderer;
            _baseMaterial = material;
        }

        public Renderer GetRenderer()
        {
            return _renderer;
        }

        /// <summary>
        /// Also makes this material the base that SetDefaultMaterial restores and that the copy
        /// cache is keyed by.
        /// </summary>
        public void SetRenderMaterial(Material material)
        {
            _renderer.material = material;
            _baseMaterial = material;
        }

        /// <summary>
        /// Materials are matched by name substring, not by reference. Adding is skipped when any
        /// current name contains the extra's name. Removing drops every material whose name
        /// contains it.
        /// </summary>
        public void UseExtraMaterial(Material extraMaterial, bool use)
        {
            if (use)
            {
                if (!IsMaterialExist(extraMaterial))
                {
                    // Reading Materials first builds _materials if needed, so the CopyTo on the
                    // next line never runs on null.
                    var extendedArray = new Material[Materials.Length + 1];
                    _materials.CopyTo(extendedArray, 0);
                    extendedArray[Materials.Length] = extraMaterial;

                    // The setter writes both the cached array and renderer.materials.
                    Materials = extendedArray;
                }
            }
            else
            {
                if (IsMaterialExist(extraMaterial))
                {
                    var materialsList = new System.Collections.Generic.List<Material>();

                    for (int i = 0; i < Materials.Length; i++)
                    {
                        // For example, removing the asset "Select" also drops its instance
                        // "Select-COPY", because the copy's name contains the asset's name.
                        if (!_materials[i].name.Contains(extraMaterial.name))
                        {
                            materialsList.Add(Materials[i]);
                        }
                    }
                    Materials = materialsList.ToArray();
                }
            }
        }

        private Material[] Materials
        {
            get
            {
                if (_materials == null)
                {
                    _materials = new[] { _baseMaterial };
                }
                return _materials;
            }
            set { _renderer.materials = _materials = value; }
        }

        /// <summary>
        /// Slot 0 of the material array; the setter updates the cached array and the renderer
        /// together.
        /// </summary>
        private Material Material
        {
            get { return Materials[0]; }
            set { _renderer.material = Materials[0] = value; }
        }

        private bool IsMaterialExist(Material material)
        {
            return Materials.Any(mat => mat.name.Contains(material.name));
        }

        public void SetDefaultMaterial()
        {
            Material = _baseMaterial;
            _t = 0;
        }

        /// <summary>
        /// A null shader still yields a plain copy from the collection, so pulses and keywords
        /// never touch the base asset.
        /// </summary>
        public void SetCustomShader(Shader customShader)
        {
            Material = _copyCollection.Get(_baseMaterial, customShader);
            _t = 0;
        }

        public virtual void AnimateColors(Color color1, Color color2, float speed, bool tintOn = false, Shader customShader = null)
        {
            _color1 = color1;
            _color2 = color2;
            _changePerSecond = speed;

            // The copy is installed before the keyword is toggled, so TINT_ON is set on the shared
            // copy, not on the base.
            SetCustomShader(customShader);

            if (tintOn)
            {
                Material.EnableKeyword("TINT_ON");
            }
            else
            {
                Material.DisableKeyword("TINT_ON");
            }

            _t = Mathf.Epsilon;
        }

        private void Update()
        {
            if (_t > 0 && !_wasFailed)
            {
                // At the default speed of 0.7, one rise from color1 to color2 takes about 1.43
                // seconds.
                var color = Color.Lerp(_color1, _color2, Mathf.PingPong(_t, 1));
                SetMaterialColor(color);

                //make it unscaled;
                _t += Time.unscaledDeltaTime * _changePerSecond;
            }
        }

        /// <summary>
        /// sharedMaterial is the slot-0 material set by SetCustomShader. The colour therefore
        /// reaches every renderer that uses the same cached copy.
        /// </summary>
        private void SetMaterialColor(Color color)
        {
            if (_renderer == null)
            {
                Elravan.Log.Tracer.LogWarning("RenderHelper has no assigned _renderer for object : " + name);
                _wasFailed = true;
                return;
            }

            if (_renderer.sharedMaterial.HasProperty("_Color"))
            {
                _renderer.sharedMaterial.SetColor("_Color", color);
            }
            else
            {
                _wasFailed = true;
                Elravan.Log.Tracer.LogWarning("RenderHelper has no property _Color for : " + _renderer.gameObject.name);
            }

            // _Transparency is optional and mirrors the colour's alpha when present.
            if (_renderer.sharedMaterial.HasProperty("_Transparency"))
            {
                _renderer.sharedMaterial.SetFloat("_Transparency", color.a);
            }
        }

        /// <summary>
        /// Drops this base material's cache entries, for every other helper that shares it as well.
        /// </summary>
        private void OnDestroy()
        {
            _copyCollection.Remove(_baseMaterial);
        }

        /// <summary>
        /// Adds an Animation to _scalableParent on first use, with autoplay off. Returns null when
        /// there is no parent.
        /// </summary>
        private Animation SelectAnimation
        {
            get
            {
                if (_scalableParent == null)
                {
                    return null;
                }

                if (_selectAnimation == null)
                {
                    _selectAnimation = _scalableParent.AddComponent<Animation>();
                    _selectAnimation.playAutomatically = false;
                }

                return _selectAnimation;
            }
        }

        /// <summary>
        /// Adds a BuildingGlowFactor to _scalableParent on first use. Returns null when there is no
        /// parent.
        /// </summary>
        public BuildingGlowFactor BuildingGlow
        {
            get
            {
                if (_scalableParent == null)
                {
                    return null;
                }

                if (_buildingGlow == null)
                {
                    _buildingGlow = _scalableParent.AddComponent<BuildingGlowFactor>();
                }

                return _buildingGlow;
            }
        }

        public void PlaySelectAnimation(CommonMapItemSettings settings)
        {
            if (settings == null)
            {
                return;
            }

            if (_scalableParent == null)
            {
                return;
            }
            
            // Coroutines cannot start on an inactive object, so an inactive object skips the whole
            // effect.
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            
            SetSelectMaterial(settings);
            SetSelectClip(settings);

            // A repeated selection cancels the earlier timer, so the effect ends one clip length
            // after the latest call.
            if (_disableAnimation != null)
            {
                StopCoroutine(_disableAnimation);
            }
            _disableAnimation = DisableAnimation(settings);
            StartCoroutine(_disableAnimation);
        }

        private void SetSelectClip(CommonMapItemSettings settings)
        {
            SelectAnimation.enabled = true;

            // The clip is registered once under a fixed name. Later calls reuse it, even when
            // settings carries a different clip.
            var clip = SelectAnimation.GetClip("SelectAnimation");

            if (clip == null)
            {
                clip = settings.SelectAnimation;
                SelectAnimation.AddClip(clip, "SelectAnimation");
            }

            // Stop, then Play restarts the clip from its beginning.
            SelectAnimation.Stop();
            SelectAnimation.Play("SelectAnimation");
        }

        private void SetSelectMaterial(CommonMapItemSettings settings)
        {
            var currentCount = Materials.Length;
            // Each call makes a fresh instance. When one is already attached, the name match makes
            // UseExtraMaterial skip it and the warning below is logged.
            var material = Instantiate(settings.SelectMaterial);
            material.name = settings.SelectMaterial.name + "-COPY";

            UseExtraMaterial(material, true);

            // A longer array after the call is the only sign that the material was actually added.
            if (currentCount < Materials.Length)
            {
                if (material.HasProperty("_SelectFactor"))
                {
                    BuildingGlow.enabled = true;
                    BuildingGlow.Init(material, "_SelectFactor");
                }
                else
                {
                    Tracer.LogWarning("no _SelectFactor in SelectMaterial");
                }
            }
            else
            {
                Tracer.LogWarning(string.Format("Material {0} was not added with UseExtraMaterial", material));
            }
        }

        private IEnumerator DisableAnimation(CommonMapItemSettings settings)
        {
            // Waits the clip's length in scaled time.
            yield return new WaitForSeconds(settings.SelectAnimation.length);
            SelectAnimation.enabled = false;
            BuildingGlow.enabled = false;
            // The asset is passed here, not the instance; the name substring match still removes
            // the "-COPY" instance.
            UseExtraMaterial(settings.SelectMaterial, false);
            _disableAnimation = null;
        }

        /// <summary>
        /// Writes the factor to the current array, to the base asset and to every cached copy. A
        /// later switch between base and copies therefore keeps the value.
        /// </summary>
        public void SetDisableFactor(float value)
        {
            var name = "_DisableFactor";
            foreach (var mat in Materials)
            {
                if (mat.HasProperty(name))
                {
                    mat.SetFloat(name, value);
                }
            }
            
            if (_baseMaterial.HasProperty(name))
            {
                _baseMaterial.SetFloat(name, value);
            }

            var copies = _copyCollection.GetExisting(_baseMaterial);
            foreach (var copy in copies)
            {
                if (copy.HasProperty(name))
                {
                    copy.SetFloat(name, value);
                }
            }
        }

        public void SetActiveRendererObject(bool value)
        {
            _renderer.gameObject.SetActive(value);
        }

        /// <summary>
        /// Reports the renderer object's own active flag, not whether it is active in the
        /// hierarchy.
        /// </summary>
        public bool IsActiveRendererObject()
        {
            return _renderer.gameObject.activeSelf;
        }
    }
}
