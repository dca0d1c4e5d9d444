/*
 * Tab view that shows an icon. Its write-only IconName is bound to the view model's IconName, so
 * each change loads the named icon into the Icon element.
 */
using System;
using System.Linq.Expressions;
using Rambo.Gui.Controllers.Elements;
using UnityEngine;

namespace Rambo.Gui.Tabs {
	[Resource("Gui/Competition/IconTab")]
	public class IconTab : Tab<IconTabViewModel> {
		[SerializeField]
		Icon _icon;

		public override bool IsReselectable
		{
			get
			{
				return false;
			}
		}

		public string IconName {
			// Only the binding writes this property; reading it throws.
			get { throw new NotSupportedException(); }
			set
			{
				_icon.Load(value);
			}
		}

		protected override void PrepareBindings()
		{
			base.PrepareBindings();
			this.Bind(() => this.IconName, vm => vm.IconName);
		}
	}
}
