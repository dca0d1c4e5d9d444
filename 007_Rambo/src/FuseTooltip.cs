/*
 * Tooltip that shows a header and an optional description, and runs a stored action when its
 * button is clicked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FuseTooltip : MonoBehaviour {
    [SerializeField]
    private Text _header;

    [SerializeField]
    private Text _description;

    private Action _buttonAction;

    public void Init(string header, Action buttonAction, string description = null) {
        _buttonAction = buttonAction;
        _header.text = header;
        // With a null or empty description, the description object and its text are left
        // unchanged.
        if (!string.IsNullOrEmpty(description)) {
            _description.gameObject.SetActive(true);
            _description.text = description;
        }
    }
    
    public void OnButtonClicked() {
        if (_buttonAction != null) {
            _buttonAction();
        }
    }
}
