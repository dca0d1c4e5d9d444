/*
 * Unity view for the competition announce panel, loaded from its resource path. Its bindings push
 * the view model's period text, description and poster id into the UI elements.
 */
using System.Linq.Expressions;
using Elravan.Locale;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Competition
{
	[Resource("Gui/Competition/AnnounceContent")]
	public class CompetitionAnnounceView : GuiView<CompetitionAnnounceViewModel>
	{
		[SerializeField] private Text _periodText;
		[SerializeField] private Text _descriptionText;
		[SerializeField] private Icon _posterIcon;

		protected override void PrepareBindings()
		{
			base.PrepareBindings();

			Bind(() => PeriodValue, vm => vm.PeriodValue);
			Bind(() => DescriptionText, vm => vm.DescriptionText);
			Bind(() => PosterIcon, vm => vm.PosterIcon);
		}

		/// <summary>
		/// The binding targets are write-only: getters return null, and the setters update the text
		/// or load the poster icon.
		/// </summary>
		private string PeriodValue
		{
			get { return null; }
			set { _periodText.text = value; }
		}

		private LocalizedString DescriptionText
		{
			get { return null; }
			set { _descriptionText.text = value; }
		}

		private string PosterIcon
		{
			get { return null; }
			set { _posterIcon.Load(value); }
		}
	}
}
