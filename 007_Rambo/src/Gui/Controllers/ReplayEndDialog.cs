/*
 * End-of-replay dialog with a play-again button and a home button. Each button runs its callback
 * from Init, if one was given, and then closes the dialog.
 */
using System;
using Rambo;
using Rambo.Gui;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
  [Resource("Gui/Replay/ReplayEndDialog")]
  public class ReplayEndDialog : GuiView<ViewModelBase>
  {
    [SerializeField] private Button _playAgainButton;
    [SerializeField] private Button _homeButton;
    [SerializeField] private Text _homeButtonText;

    private Action _replayCallback;
    private Action _goHomeCallback;

    /// <summary>
    /// Listeners are attached once the container is set. The handlers read the callbacks at click
    /// time, so Init may come later.
    /// </summary>
    public override void OnContainerSet()
    {
      base.OnContainerSet();

      _playAgainButton.onClick.AddListener(OnPlayAgainButton);
      _homeButton.onClick.AddListener(OnHomeButton);
    }

    /// <summary>
    /// Either callback may be null, in which case that button only closes the dialog.
    /// </summary>
    public void Init( Action replayCallback, Action goHomeCallback, string homeText )
    {
      _replayCallback = replayCallback;
      _goHomeCallback = goHomeCallback;

      _homeButtonText.text = homeText;
    }

    /// <summary>
    /// The callback runs before Close, so it acts while this dialog is still open.
    /// </summary>
    private void OnPlayAgainButton()
    {
      if (_replayCallback != null)
      {
        _replayCallback();
      }
      Close();
    }

    private void OnHomeButton()
    {
      if (_goHomeCallback != null)
      {
        _goHomeCallback();
      }
      Close();
    }
  }
}
