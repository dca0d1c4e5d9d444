/*
 * Holds a progress value that notifies on every set, even when unchanged; HeadhuntingMovableView
 * binds to it to reposition its moving object.
 */
using System;
using System.Linq.Expressions;

namespace Rambo.Gui.Controllers.Clans.Headhunting.CompetitionInfo
{
	public class HeadhuntingMovableViewModel : ViewModelBase
	{
		public HeadhuntingMovableViewModel(IViewModelFactory factory) : base(factory)
		{
			_progressChanged = (() => Progress);
		}

		private float _progress;
		private readonly Expression<Func<object>> _progressChanged;

		public virtual float Progress
		{
			get => _progress;
			set
			{
				_progress = value;
				PropertyChanged(_progressChanged);
			}
		}
	}
}
