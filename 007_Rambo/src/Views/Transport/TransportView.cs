/*
 * Marker component with no members; DeployTransportView toggles these per transport count.
 */
using UnityEngine;

namespace Rambo.Views.Transport
{
    public class TransportView : MonoBehaviour
    {
    }
}
