/*
 * Decides from SystemInfo.deviceModel whether the device is one of a fixed list of iPhone models,
 * and if so supplies fixed safe-area offsets. The static constructor sets the offsets once.
 * ResizeRectBySafeArea then writes them into a RectTransform's offsets, pushing the edges outward
 * or pulling them inward depending on compressed. On any unlisted model the offsets stay zero and
 * the extension method does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Rambo.Gui
{
    public static class DeviceSafeAreaProvider
    {
        public enum SafeAreaDeviceId
        {
            NONE,
            IPHONE_X,
            IPHONE_XS,
            IPHONE_XR,
            IPHONE_11,
            IPHONE_12,
        }

        /// <summary>
        /// This stays all zero unless the static constructor finds a listed model.
        /// </summary>
        private static Vector4 _safeAreaOffsets = new Vector4(0, 0, 0, 0);

        private readonly static HashSet<string> iphoneXDeviceModels = new HashSet<string>()
        {
            "iPhone10,3",
            "iPhone10,6",
        };

        private readonly static HashSet<string> iphoneXSDeviceModels = new HashSet<string>()
        {
            "iPhone11,2",
            "iPhone11,4",
            "iPhone11,6",
        };

        private readonly static HashSet<string> iphone11DeviceModels = new HashSet<string>()
        {
            "iPhone12,1",
            "iPhone12,3",
            "iPhone12,5",
        };

        private readonly static HashSet<string> iphone12DeviceModels = new HashSet<string>()
        {
            "iPhone13,1",
            "iPhone13,2",
            "iPhone13,3",
            "iPhone13,4",
        };

        /// <summary>
        /// This model has a single identifier, so it is compared directly instead of through a set.
        /// </summary>
        private readonly static string iphoneXrModelName = "iPhone11,8";

        static DeviceSafeAreaProvider()
        {
            if (IsSafeArea())
            {
                // The components mean x right, y top, z left and w bottom, as ResizeRectBySafeArea
                // reads them.
                _safeAreaOffsets = new Vector4(60, 0, 60, 30);
            }
        }

        private static SafeAreaDeviceId DeviceId
        {
            get
            {
                // The model is read again on every access. The listed identifiers are all
                // distinct, so the order of the checks does not change the result.
                var deviceModel = SystemInfo.deviceModel;
                if (iphoneXDeviceModels.Contains(deviceModel))
                {
                    return SafeAreaDeviceId.IPHONE_X;
                }
                if (deviceModel == iphoneXrModelName)
                {
                    return SafeAreaDeviceId.IPHONE_XR;
                }
                if (iphoneXSDeviceModels.Contains(deviceModel))
                {
                    return SafeAreaDeviceId.IPHONE_XS;
                }
                if (iphone11DeviceModels.Contains(deviceModel))
                {
                    return SafeAreaDeviceId.IPHONE_11;
                }
                if (iphone12DeviceModels.Contains(deviceModel))
                {
                    return SafeAreaDeviceId.IPHONE_12;
                }
                return SafeAreaDeviceId.NONE;
            }
        }

        public static bool IsSafeArea()
        {
            // This is recomputed on every call instead of being cached.
            return DeviceId != SafeAreaDeviceId.NONE;
        }

        public static Vector4 SafeAreaOffsets
        {
            get { return _safeAreaOffsets; }
        }


        public static void ResizeRectBySafeArea(this RectTransform rectTransform, bool compressed = false)
        {
            if (IsSafeArea())
            {
                var safeAreaOffsets = SafeAreaOffsets;
                // With offsets (60,0,60,30) and compressed false, k is -1, so offsetMax becomes
                // (60,0) and offsetMin becomes (-60,-30). With compressed true they become (-60,0)
                // and (60,30). Any earlier offsets are overwritten.
                var k = compressed ? 1 : -1;
                rectTransform.offsetMax = new Vector2(-safeAreaOffsets.x * k, -safeAreaOffsets.y * k);
                rectTransform.offsetMin = new Vector2(safeAreaOffsets.z * k, safeAreaOffsets.w * k);
            }

        }
    }
}
