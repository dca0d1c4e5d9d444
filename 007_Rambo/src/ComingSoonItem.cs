/*
 * Sets the serialized label to the localized coming-soon text when Init is called.
 */
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;

public class ComingSoonItem : MonoBehaviour
{
    [SerializeField] private Text _soonLabel;

    public void Init()
    {
        _soonLabel.text = "coming_soon_label".Localize();
    }
}
