/*
 * Dialog that shows a preview of a deploy prefab and two lists of property rows. PrepareBindings
 * binds the view model's PrefabId, TemplateProperties and CartelWarProperties to write-only
 * properties. Their setters update the preview or create one detail element per entry in the
 * matching container. Start wires the close button, and the preview's visibility follows
 * IsDialogShowed.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Elravan.Gui;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
	[ Resource( "Gui/Clans/DeployTransportDialog" ) ]
	public class DeployTransportDialog : GuiView< DeployTransportDialogViewModel >
	{
		#region serialized fields
		[SerializeField] private GameObject _detailsItemPrefab;
		[SerializeField] private PrefabPreview _prefabPreview;
		[SerializeField] private SpritesMap _spriteMap;

		[ Header( "Containers" ) ]
		[SerializeField] private Transform _templatePropertiesContainer;
		[SerializeField] private Transform _cartelWarPropertiesContainer;

		[ Header( "Buttons" ) ]
		[SerializeField] private Button _closeButton;
		#endregion

		#region bindings
		/// <summary>
		/// Binding target only: the getter throws, so only the setter may be used.
		/// </summary>
		[UsedImplicitly]
		private string PrefabId
		{
			get
			{
				throw new NotSupportedException();
			}

			set
			{
				_prefabPreview.SetPrefab( value );
			}
		}

		[UsedImplicitly]
		private IEnumerable< ItemDetailsEntry > TemplateProperties
		{
			get
			{
				throw new NotSupportedException();
			}

			set
			{
				AddProperties( value, _templatePropertiesContainer );
			}
		}

		[UsedImplicitly]
		private IEnumerable< ItemDetailsEntry > CartelWarProperties
		{
			get
			{
				throw new NotSupportedException();
			}

			set
			{
				AddProperties( value, _cartelWarPropertiesContainer );
			}
		}
		#endregion


		#region inner stuff
		/// <summary>
		/// Each entry becomes its own instance of the detail prefab under the given container,
		/// drawing its icon from the shared sprite map.
		/// </summary>
		private void AddProperty ( ItemDetailsEntry entry, Transform container )
		{
			var details = _detailsItemPrefab.InstantiateInParent < InfoDetailsElement >( container );
			details.Init( entry, _spriteMap );
		}

		/// <summary>
		/// Rows are appended and the container's existing children stay in place, so every new
		/// value adds to what is already shown.
		/// </summary>
		private void AddProperties ( IEnumerable< ItemDetailsEntry > properties, Transform container )
		{
			foreach( var property in properties )
			{
				AddProperty( property, container );
			}
		}

		protected override void Start ()
		{
			base.Start ();

			_closeButton.onClick.AddListener( Close );
		}

		protected override void PrepareBindings ()
		{
			base.PrepareBindings();

			Bind( () => PrefabId, vm => vm.PrefabId );
			Bind( () => TemplateProperties, vm => vm.TemplateProperties );
			Bind( () => CartelWarProperties, vm => vm.CartelWarProperties );
		}

		protected override void OnDialogShowedStateChanged ()
		{
			base.OnDialogShowedStateChanged();

			// The preview is visible exactly while the dialog is shown.
			_prefabPreview.SetVisible( IsDialogShowed );
		}
		#endregion
	}
}
