/*
 * Drives one battle action button. Init fills in the energy cost and icon, collects every child
 * Image and makes private copies of both pulsing materials. The Selected and Enable flags together
 * choose, through UpdateImageMaterials, the one material all those images share: a pulsing one
 * while selected, otherwise none or a desaturating one. The disabled variants of each are
 * desaturated. A click sets Selected, which raises Select.
 */
using System;
using Elravan.Locale;
using Rambo.Extension;
using Rambo.HeroAbilities;
using Rambo.Tutorial;
using Rambo.Utils.GuiEffect;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public class BattleActionButton : MonoBehaviour, ISelectable
	{
		[SerializeField] private Text _energy;
		[SerializeField] private Image _icon;
		[SerializeField] private Image _selectionImage;


		[SerializeField] private Material _pulsingMaterial;
		[SerializeField] private Material _pulsingDesaturateMaterial;
		[SerializeField] private Material _desaturateMaterial;

		[SerializeField] private Color _normalColor;
		[SerializeField] private Color _selectedColor;
		[SerializeField] private Color _desaturateColor;
		[SerializeField] private Color _selectedDesaturateColor;
		[SerializeField] private float _pulsingSpeed = 100;

		private Image[] _allImages;

		private SpecialButton _button;

		private bool _selected;
		private bool _enable;
		private Color _prevColor;

		public event Action<ISelectable> Select;

		public SpecialButton Button
		{
			get
			{
				// Looks the SpecialButton up once and caches it for later reads.
				_button = _button ?? GetComponent<SpecialButton>();
				return _button;
			}
		}

		public void Init(int energyCost, string spriteKey)
		{
			_energy.text = energyCost.ToString();
			_icon.SetLoadableSprite(spriteKey);
			// Init must run before Selected or Enable change, since UpdateImageMaterials walks
			// this array.
			_allImages = GetComponentsInChildren<Image>();

			InitializePulsingMaterial(ref _pulsingMaterial, _normalColor, _selectedColor, _pulsingSpeed);
			InitializePulsingMaterial(ref _pulsingDesaturateMaterial, _desaturateColor, _selectedDesaturateColor, _pulsingSpeed);
			UpdateImageMaterials();
		}

		private void InitializePulsingMaterial(ref Material material, Color color1, Color color2, float speed)
		{
			var name = material.name + "-COPY";
			// Swaps the serialized reference for a per-button copy, so the shader values set below
			// don't alter the material asset other users share.
			material = Instantiate(material);
			material.name = name;

			material.SetFloat("_PulseSpeed", speed);
			material.SetColor("_Color1", color1);
			material.SetColor("_Color2", color2);
		}

		public void SetCost(int cost)
		{
			_energy.text = cost.ToString();
		}

		public bool Selected
		{
			get { return _selected; }
			set
			{
				var oldValue = _selected;
				_selected = value;
				_selectionImage.gameObject.SetActive(_selected);
				UpdateImageMaterials();
				// Raises Select only on a false-to-true change, so a second click on a selected
				// button notifies no one.
				if (!oldValue && _selected && Select != null) Select(this);
			}
		}

		private void UpdateImageMaterials()
		{
			var material = _selected ? PulsingMaterial : NormalMaterial;
			foreach (var image in _allImages)
			{
				image.material = material;
			}
		}

		private Material PulsingMaterial
		{
			get { return _enable ? _pulsingMaterial : _pulsingDesaturateMaterial; }
		}

		private Material NormalMaterial
		{
			// Null gives an enabled, unselected image the default UI material. Since _enable
			// starts false, a button shows desaturated until enabled.
			get { return _enable ? null : _desaturateMaterial; }
		}

		public bool Enable
		{
			get { return _enable; }
			set
			{
				if (_enable != value)
				{
					_enable = value;
					UpdateImageMaterials();
				}
			}
		}

		public void OnClicked()
		{
			Selected = true;
		}

		private void OnDestroy()
		{
			// Drops all subscribers so the destroyed button keeps no references to its listeners.
			Select = null;
		}
	}
}
