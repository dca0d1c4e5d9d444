using Elravan.Native.DeviceInfo;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Elravan.Resources
{
    /// <summary>
    /// The debug overlay (config showDebugInfo): once a second it writes the device's memory use
    /// into its text.
    /// </summary>
    public class Charts : MonoBehaviour
    {
        [SerializeField] private Text _text;

        private IDeviceInfoProvider _deviceInfo;
        private FpsMeter _fpsMeter;
        private float _nextUpdate;

        public void Setup(IDeviceInfoProvider deviceInfo, FpsMeter fpsMeter)
        {
            _deviceInfo = deviceInfo;
            _fpsMeter = fpsMeter;
        }

        private void Update()
        {
            if (_deviceInfo == null || _text == null || Time.time < _nextUpdate)
                return;

            _nextUpdate = Time.time + 1f;
            _text.text = string.Format("mem {0:0}/{1:0} MB", _deviceInfo.GetUsedMemoryMb(), _deviceInfo.GetTotalMemoryMb());
        }
    }
}
