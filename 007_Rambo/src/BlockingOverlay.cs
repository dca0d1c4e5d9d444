/*
 * Keeps one shared overlay on screen while any caller still needs input blocked. Each Show reuses
 * or creates the overlay, counts one more holder, turns on the connection indicator and disables
 * back-button handling; Hide undoes one count and closes the overlay when none remain.
 */
using Rambo;
using Rambo.Gui;
using Elravan.Gui;
using Elravan.Locale;
using Rambo.Services.ViewServices;
using UnityEngine;
using UnityEngine.UI;

[Resource("Gui/BlockingOverlay")]
public class BlockingOverlay : GuiController
{
    [SerializeField] Text _captionText;
    [SerializeField] GameObject _throbber;
    
    static BlockingOverlay _blockingOverlay;
    /// <summary>
    /// Number of Show calls not yet matched by Hide.
    /// </summary>
    static int _retainCount;

    public BlockingOverlay() {}
    
    public static BlockingOverlay ShowConnecting(IGuiManager guiManager) {
        return Show(guiManager, "blocking_overlay_connecting".Localize());
    }
    
    public static BlockingOverlay Show(IGuiManager guiManager, string text) {
        if (_blockingOverlay == null) {
            _blockingOverlay = guiManager.TryGetOrCreate<BlockingOverlay>(DisplayMode.Persistent, false);
        }

        // Every Show re-initialises the caption, so a nested Show replaces the text of an earlier
        // one.
        _blockingOverlay.Init(text, true);

        ++_retainCount;

        guiManager.ShowConnection(true);
        guiManager.DisableBackButtonProcessing(true);
        
        return _blockingOverlay;
    }

    public static void Hide(IGuiManager guiManager, bool force = false) {
        --_retainCount;

        guiManager.ShowConnection(false);

        // Example: two Shows give a count of 2. The first Hide leaves 1 and the overlay stays; the
        // second reaches 0 and closes it. Resetting to 0 keeps extra Hides from pushing the count
        // negative.
        if (_retainCount <= 0 || force) {
            if (_blockingOverlay != null) {
                _blockingOverlay.Close();
                _blockingOverlay = null;

                guiManager.DisableBackButtonProcessing(false);
            }

            _retainCount = 0;
        }
    }

    public void Init(string caption, bool showThrobber) {
        _throbber.SetActive(showThrobber);
        _captionText.text = caption;
    }

    /// <summary>
    /// Clears only the count; the static overlay reference stays set.
    /// </summary>
    public static void Uninit() {
        _retainCount = 0;
    }
}
