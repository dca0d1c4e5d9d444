/*
 * Shared base view for skill slots, bound to a SkillSlotItemViewModel. Its bindings copy
 * Description, State, SkillType and CounterValue from the view model into the property setters.
 * The State setter picks the background sprite, the arrows and the counter for the slot. The
 * SkillType setter tints the arrows, the counter and the text. SkillSlotItemViewModel turns a
 * subclass's skill id and zero-based slot level into the type, counter and level strings, and
 * subclasses supply State and Description.
 */
using Elravan.Locale;
using Rambo.Extension;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
	public abstract class SkillSlotItemView<T> : GuiView<T> where T : SkillSlotItemViewModel
	{
		[Header("Maps")]
		[SerializeField] protected ColorsMap _colorsMap;
		[SerializeField] protected SpritesMap _spritesData;

		[Header("Arrows")]
		[SerializeField] private Image _arrow;
		[SerializeField] private Image _superiorArrow;
		[SerializeField] private GameObject _superiorKnifes;
		[SerializeField] private Text _text;
		[SerializeField] private Image _slotBackImage;
		
		[Header("Counter")]
		[SerializeField] private Image _counterBack;
		[SerializeField] private Text _counterText;
		[SerializeField] private GameObject _counterParent;

		private SkillSlotItemViewModel.SkillSlotState _state;
		private string _skillType;

		public virtual SkillSlotItemViewModel.SkillSlotState State
		{
			get { return _state; }
			set
			{
				_state = value;
				// Counter is hidden first and shown again only in the HasSkill branch, so Empty
				// and Locked slots never keep a stale counter.
				_counterParent.SetActive(false);
				// Order matters: Empty is zero and is tested by equality; HasSkill is checked
				// before Locked, so a value with both flags is drawn as a skill.
				if (value == SkillSlotItemViewModel.SkillSlotState.Empty)
				{
					_slotBackImage.sprite = _spritesData.GetSprite("empty");
					SetActiveArrows(false, false, false);
				}
				else if (value.HasFlag(SkillSlotItemViewModel.SkillSlotState.HasSkill))
				{
					var superiorView = value.HasFlag(SkillSlotItemViewModel.SkillSlotState.SuperiorView);
					_counterBack.sprite = _spritesData.GetSprite(superiorView? "superiorCounter": "simpleCounter");
					// Only the superior counter sprite is resized to its native size; the simple
					// one keeps its layout size.
					if (superiorView) _counterBack.SetNativeSize();
					_slotBackImage.sprite = _spritesData.GetSprite(superiorView? "superior": "normal");
					// Regular arrow for normal skills, superior arrow and knives for superior
					// ones.
					SetActiveArrows(!superiorView, superiorView, superiorView);
					_counterParent.SetActive(true);
				}
				else if (value.HasFlag(SkillSlotItemViewModel.SkillSlotState.Locked))
				{
					_slotBackImage.sprite = _spritesData.GetSprite("locked");
					SetActiveArrows(false, false, false);
				}
			}
		}

		public string SkillType
		{
			get { return _skillType; }
			set
			{
				_skillType = value;
				// Key is the type plus "arrow"; a null type gives the key "arrow", since C#
				// concatenation treats null as empty.
				SetElementsColors(_colorsMap.GetColor(value + "arrow"));
				// A null or empty type falls back to the "default" text colour.
				SetTextColor(_colorsMap.GetColor(!string.IsNullOrEmpty(value)? value : "default"));
			}
		}

		public string Description
		{
			get { return _text.text; }
			set { _text.text = value; }
		}
		
		public string CounterValue
		{
			get { return _counterText.text; }
			set { _counterText.text = value; }
		}

		protected override void PrepareBindings()
		{
			base.PrepareBindings();
			Bind<string>(() => Description, vm => vm.Description);
			Bind<SkillSlotItemViewModel.SkillSlotState>(() => State, vm => vm.State);
			Bind<string>(() => SkillType, vm => vm.SkillType);
			Bind<string>(() => CounterValue, vm => vm.CounterValue);
		}

		/// <summary>
		/// Each element is optional and only toggled when assigned.
		/// </summary>
		private void SetActiveArrows(bool regular, bool superior, bool superiorKnives)
		{
			if (_arrow != null)
				_arrow.gameObject.SetActive(regular);
			if (_superiorArrow != null)
				_superiorArrow.gameObject.SetActive(superior);
			if(_superiorKnifes != null)
				_superiorKnifes.gameObject.SetActive(superiorKnives);
		}

		private void SetTextColor(Color color)
		{
			if (_text != null)
				_text.color = color;
		}

		private void SetElementsColors(Color color)
		{
			if (_counterBack != null)
				_counterBack.color = color;
			if (_arrow != null)
				_arrow.color = color;
			if (_superiorArrow != null)
				_superiorArrow.color = color;
		}
	}

	public abstract class SkillSlotItemViewModel : ViewModelBase
	{
		/// <summary>
		/// Flags can be combined, e.g. HasSkill | SuperiorView.
		/// </summary>
		[System.Flags]
		public enum SkillSlotState
		{
			Empty = 0,
			Locked = 1 << 0,
			HasSkill = 1 << 1,
			SuperiorView = 1 << 2
		}

		public SkillSlotItemViewModel(IViewModelFactory factory)
			: base(factory)
		{
		}

		public void Init()
		{
		}

		public abstract string Description { get; }
		public abstract SkillSlotState State { get; }
		/// <summary>
		/// Zero-based level; LevelText and CounterValue display it plus one.
		/// </summary>
		protected abstract int SlotLevel { get; }
		protected abstract string SkillId { get; }

		public string LevelText
		{
			get
			{
				// E.g. SlotLevel 2 is shown as level 3 alongside the skill's maximum level.
				return "hero_skill_slot_format".Localize(SlotLevel + 1,
					Logic.Queries.GeHeroSkillMaxLevel(SkillId));
			}
		}

		public string SkillType
		{
			// Null when the slot has no skill, which the view turns into the "arrow" and "default"
			// colours.
			get { return !string.IsNullOrEmpty(SkillId) ? Logic.Defs.heroSkills[SkillId].type : null; }
		}

		public string CounterValue
		{
			get
			{
				// With no skill the counter text is empty; otherwise it is the same formatted
				// string as LevelText.
				return !string.IsNullOrEmpty(SkillId)
					? "hero_skill_slot_format".Localize(SlotLevel + 1,
						Logic.Queries.GeHeroSkillMaxLevel(SkillId))
					: string.Empty;
			}
		}
	}
}
