/*
 * Shows a lost count and toggles an optional cross and zero marker together by the restored flag.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.BattleReports
{
	public class BattleReportLostText : MonoBehaviour
	{
		[SerializeField] private Text _lostText;
		[SerializeField] private GameObject _lostCross;
		[SerializeField] private GameObject _zeroText;


		public void SetData( bool restored, string lostCount )
		{
			_lostText.text = lostCount;

			// Both markers may be left unassigned; null fields are skipped.
			if( _lostCross != null )
				_lostCross.SetActive( restored );

			if( _zeroText != null )
				_zeroText.SetActive( restored );
		}
	}
}
