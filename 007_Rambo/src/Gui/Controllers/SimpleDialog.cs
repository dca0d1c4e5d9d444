/*
 * General-purpose modal with OK, yes/no, countdown and delayed-button modes, plus a second block
 * for showing resource costs. One Init method must run first and a second one throws; resource
 * views and cost checks throw unless an Init ran. OK, yes and optional handlers set Result, check
 * that the player holds the resources set by InitCostCheck, run the matching event once and close.
 * When resources fall short, a second SimpleDialog offers the shop instead and this one stays
 * open. Events are cleared on dispose and OnDestroyCallback runs last.
 */
using Elravan.Configuration;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Log;
using Elravan.Network.WebRequestBridge;
using Rambo.Extension;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.Utils;
using lanvetor;
using lanvetor.rambo.defData;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Rambo.Gui.Controllers
{
	[Resource("Gui/SimpleDialog")]
	public class SimpleDialog : GuiController
	{
		[SerializeField] private Text _title;
		[SerializeField] private SimpleDialogControlsBlock _commonBlock;
		[SerializeField] private SimpleDialogControlsBlock _resourcesBlock;
		[SerializeField] private GameObject _closeButton;

		/// <summary>
		/// None until an Init runs; used to reject a second Init.
		/// </summary>
		private SimpleDialogType _type;

		private LocalizedString _text = LocalizedString.Empty;
		private DialogResult _result = DialogResult.Cancel;
		private PlayerResources _resForCheck;
		private bool _inited;
		/// <summary>
		/// Format pattern for the countdown; the remaining time fills its {0}.
		/// </summary>
		private LocalizedString _timerText;
		/// <summary>
		/// Seconds left on the countdown; Update counts down only while this is above Epsilon.
		/// </summary>
		private float _timeLeft;
		private Action _onFinish;
		private bool _withSendLog;

		public string Tag { get; set; }

		private const float _buttonDelay = 3f;
		private const string _blockedButtonTimerPattern = "({0})";

		/// <summary>
		/// Log sending needs device info and initialised web requests.
		/// </summary>
		private bool CanSendLog => _deviceInfo != null && WebRequestFactory.IsInitialized;

		public DialogResult Result { get { return _result; } }

		/// <summary>
		/// The send-log button is shown only when asked for, when the dialog has a view model and
		/// when sending is possible; the resources block never gets it.
		/// </summary>
		public void InitOkDialog(LocalizedString title, LocalizedString text, LocalizedString okText, bool withSendLog = false)
		{
			_withSendLog = withSendLog && ContainsViewModel && CanSendLog;
			if (_type != SimpleDialogType.None)
			{
				throw new Exception($"SimpleDialog already inited like {_type}");
			}

			_title.text = title.ToUpper();
			_text = text;
			SetType(SimpleDialogType.Ok);
			_commonBlock.SetBaseData(_text, okText, null, null, _withSendLog);
			_resourcesBlock.SetBaseData(_text, okText, null, null, false);
			_commonBlock.gameObject.SetActive(true);
			_resourcesBlock.gameObject.SetActive(false);
			_inited = true;
		}

		/// <summary>
		/// Type ends as Timer; the text becomes a pattern that Update re-renders each frame with
		/// the time left.
		/// </summary>
		public void InitOkDialogWithTimer(LocalizedString title, LocalizedString text, LocalizedString okText, float timeLeft, Action onFinish)
		{
			InitOkDialog(title, text, okText);
			SetType(SimpleDialogType.Timer);
			_timerText = text;
			_timeLeft = timeLeft;
			_onFinish = onFinish;
		}

		public void InitYesNoDialog(LocalizedString title, LocalizedString text, LocalizedString yesText, LocalizedString noText)
		{
			if (_type != SimpleDialogType.None)
			{
				throw new Exception($"SimpleDialog already inited like {_type}");
			}

			_title.text = title.ToUpper();
			_text = text;
			SetType(SimpleDialogType.YesNo);
			_commonBlock.SetBaseData(_text, null, yesText, noText);
			_resourcesBlock.SetBaseData(_text, null, yesText, noText);
			_commonBlock.gameObject.SetActive(true);
			_resourcesBlock.gameObject.SetActive(false);
			_inited = true;
		}

		/// <summary>
		/// A yes/no dialog from locale keys; the arguments fill the text.
		/// </summary>
		public void InitYesNoDialogWithArgs(string titleKey, string textKey, string yesKey, string noKey, params object[] args)
		{
			InitYesNoDialog(titleKey.Localize(), textKey.Localize(args), yesKey.Localize(), noKey.Localize());
		}

		/// <summary>
		/// Yes/no dialog where the chosen button stays blocked for 3 seconds with its countdown
		/// shown in parentheses; the coroutine runs on this dialog, so it stops with it.
		/// </summary>
		public void InitDelayedYesNoDialog(SimpleDialogControlsBlock.ButtonType delayedButton, LocalizedString title, LocalizedString text,
				LocalizedString yesText, LocalizedString noText, LocalizedString delayedButtonText)
		{
			InitYesNoDialog(title, text, yesText, noText);
			StartCoroutine(_commonBlock.SetNoButtonAsDelayed(delayedButton, _buttonDelay, delayedButtonText, _blockedButtonTimerPattern));
		}

		public void DisableButton(SimpleDialogControlsBlock.ButtonType type)
		{
			_commonBlock.DisableButton(type);
		}

		public void HideButton(SimpleDialogControlsBlock.ButtonType type)
		{
			_commonBlock.ShowButton(type, false);
		}

		public void SetUnclosable(bool isUnclosable)
		{
			_closeButton.SetActive(!isUnclosable);
		}

		/// <summary>
		/// Needs a prior Init; switches to the resources block, sets which resource the OK button
		/// shows, fills amounts and optionally lists missing consumables.
		/// </summary>
		public void InitResView(PlayerResources res, string okButtonResource = "real",
				Dictionary<string, int> deficitConsumblesInfo = null)
		{
			CommonInitResView(okButtonResource);

			_resourcesBlock.SetResData(res);

			if (deficitConsumblesInfo != null)
			{
				_resourcesBlock.SetDeficitConsumablesInfo(_logic, deficitConsumblesInfo);
			}
		}

		public void InitResViewSpecials(Dictionary<string, int> deficitSpecials, string okButtonResource = "real")
		{
			CommonInitResView(okButtonResource);

			_resourcesBlock.SetDeficitSpecials(deficitSpecials);
		}

		private void CommonInitResView(string okButtonResource)
		{
			if (!_inited)
			{
				throw new Exception("Call Init before!");
			}
			_commonBlock.gameObject.SetActive(false);
			_resourcesBlock.gameObject.SetActive(true);
			_resourcesBlock.SetupOkButton(okButtonResource);
		}

		/// <summary>
		/// Switches the visible block without changing any data.
		/// </summary>
		public void SetToResourceView(bool setToRes = true)
		{
			_commonBlock.gameObject.SetActive(!setToRes);
			_resourcesBlock.gameObject.SetActive(setToRes);
		}

		/// <summary>
		/// The stored resources are checked on OK, yes and optional; calling again logs a warning
		/// and replaces the earlier set.
		/// </summary>
		public void InitCostCheck(PlayerResources res)
		{
			if (!_inited)
			{
				throw new Exception("Call Init before!");
			}

			if (_resForCheck != null)
			{
				Tracer.LogWarning("Try to init cost check multiple times", TagType.GUI);
			}

			_commonBlock.gameObject.SetActive(false);
			_resourcesBlock.gameObject.SetActive(true);
			_resForCheck = res;
		}

		/// <summary>
		/// Clears the button events so no handler runs after disposal, then fires
		/// OnDestroyCallback.
		/// </summary>
		protected override void OnDispose()
		{
			base.OnDispose();

			OnOkCallback = null;
			OnOptionalCallback = null;
			OnYesCallback = null;
			OnNoCallback = null;
			OnTextCallback = null;

			OnDestroyCallback?.Invoke();
		}

		/// <summary>
		/// The handler is added to any already attached, not swapped in.
		/// </summary>
		public void InitOptionalButton(ButtonEntry buttonEntry)
		{
			_resourcesBlock.SetOptionalButton(buttonEntry.Label, buttonEntry.Icon);
			OnOptionalCallback += buttonEntry.Callback;
		}

		public void InitAdButton(LocalizedString text, Action onAction)
		{
			_resourcesBlock.SetAdButton(text);
			OnAdCallback += onAction;
		}

		/// <summary>
		/// With 2.7 s left, (long)2.7 is 2, so 2000 ms is formatted. When the time crosses 0 it is
		/// pinned at 0 and _onFinish runs once, since the next frame fails the Epsilon test.
		/// </summary>
		public void Update()
		{
			if (_timeLeft > Mathf.Epsilon)
			{
				_timeLeft -= Time.deltaTime;
				if (_timeLeft <= 0)
				{
					_timeLeft = 0;
					_onFinish?.Invoke();
				}

				_text = string.Format((string)_timerText, Converter.MsToFormatedString((long)_timeLeft * 1000)).AsLocalized();
				_commonBlock.SetMiddleText(_text);
			}
		}

		public event Action OnShopEntered;

		public event Action OnCloseCallback;
		public event Action OnOkCallback;
		public event Action OnOptionalCallback;
		public event Action OnAdCallback;
		public event Action OnYesCallback;
		public event Action OnNoCallback;
		public event Action OnNotEnougthRealCallback;
		public event Action OnTextCallback;
		public event Action OnDestroyCallback;

		/// <summary>
		/// Runs the callback and closes only when resources suffice; otherwise the dialog stays
		/// open.
		/// </summary>
		void ValidateResourcesAndConfirmCallback(ref Action cb)
		{
			if (ValidateResources())
			{
				InvokeCallbackOnce(ref cb);
				Close();
			}
		}

		/// <summary>
		/// The field is cleared before the call, so a handler that leads back here, e.g. through
		/// Close, cannot run it twice.
		/// </summary>
		private void InvokeCallbackOnce(ref Action cb)
		{
			if (cb != null)
			{
				var callback = cb;
				cb = null;
				callback();
			}
		}

		/// <summary>
		/// Matches the CloseHandler signature of the support dialog.
		/// </summary>
		private void OnOk(IView a)
		{
			OnOk();
		}

		public void OnOk()
		{
			_result = DialogResult.Ok;
			ValidateResourcesAndConfirmCallback(ref OnOkCallback);
		}

		/// <summary>
		/// Opens the support request dialog in front; removing OnOk before adding it keeps it
		/// attached once on repeated presses, and closing that dialog confirms this one as OK. A
		/// persistent screen message is also shown on the top canvas.
		/// </summary>
		public void OnSendLog()
		{
			var supportRequestDialog = GuiManager.TryGetOrCreate<SupportRequestDialog>(DisplayMode.DialogAddFront, true);
			supportRequestDialog.CloseHandler -= OnOk;
			supportRequestDialog.CloseHandler += OnOk;
			GuiManager.TryGetOrCreate<ScreenMessage>(DisplayMode.Persistent, true, null,
					GuiManager.TopCanvas.transform);
		}

		public void OnOptional()
		{
			ValidateResourcesAndConfirmCallback(ref OnOptionalCallback);
		}

		public void OnYes()
		{
			_result = DialogResult.Ok;
			ValidateResourcesAndConfirmCallback(ref OnYesCallback);
		}

		/// <summary>
		/// No and Ad skip the resource check and always close.
		/// </summary>
		public void OnNo()
		{
			_result = DialogResult.Cancel;
			InvokeCallbackOnce(ref OnNoCallback);
			Close();
		}

		public void OnAd()
		{
			InvokeCallbackOnce(ref OnAdCallback);
			Close();
		}

		/// <summary>
		/// Not one-shot and does not close, so it can fire repeatedly.
		/// </summary>
		public void OnText()
		{
			OnTextCallback?.Invoke();
		}

		/// <summary>
		/// Stops the countdown and fires the close event once before the base close.
		/// </summary>
		protected override void OnClose()
		{
			_timeLeft = 0;
			InvokeCallbackOnce(ref OnCloseCallback);
			base.OnClose();
		}

		/// <summary>
		/// Compares holdings with each required amount; 30 held against 50 needed gives -20, a
		/// deficit. Any deficit opens the shop prompt, whose OK runs OnEnterShop here and whose
		/// close closes this dialog, and returns false.
		/// </summary>
		private bool ValidateResources()
		{
			if (_resForCheck == null)
			{
				return true;
			}

			var deficit = new List<KeyValuePair<string, int>>();
			foreach (var item in _resForCheck)
			{
				var resVal = _dataCenter.PlayerModel.GetResource(item.Key);
				var diff = resVal - item.Value;
				if (diff < 0)
				{
					deficit.Add(new KeyValuePair<string, int>(item.Key, diff));
				}
			}

			if (deficit.Count > 0)
			{
				var dialog = _guiManager.ShowDialog<SimpleDialog>();
				if (dialog != null)
				{
					OnNotEnougthRealCallback?.Invoke();
					dialog.InitOkDialog("not_enougth_real_dialog_label".Localize(),
							"not_enougth_real_dialog_question".Localize(),
							"enter_shop_button".Localize());
					dialog.OnOkCallback += OnEnterShop;
					dialog.OnCloseCallback += Close;
				}
				return false;
			}
			return true;
		}

		private void OnEnterShop()
		{
			// The product is read before Close, which disposes a dialog without a close animation at once;
			// closing comes before the market screen opens so the close callback runs first.
			var product = DefTools.GetPurchasableInAppDefId(_logic);
			Close();
			_guiManager.TryGetOrCreate<ScreenPlayerMarket>().Init(MarketType.Premium, product);
			InvokeCallbackOnce(ref OnShopEntered);
		}

		private void SetType(SimpleDialogType type)
		{
			_type = type;
		}
	}
}
