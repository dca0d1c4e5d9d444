using UnityEngine;

namespace Elravan.Locale
{
    /// <summary>
    /// A two-colour gradient over the graphic it sits on, from m_color1 to m_color2.
    /// </summary>
    public class UIGradient : MonoBehaviour
    {
        public Color m_color1 = Color.white;
        public Color m_color2 = Color.white;
    }
}
