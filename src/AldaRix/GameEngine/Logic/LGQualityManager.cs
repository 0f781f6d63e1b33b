/*
 * Chooses a quality level and turns it into on-screen limits. DeviceLevel ranks the device by
 * SystemInfo.processorFrequency. CurLevel uses the player's QualitySetting when it is Low, Middle
 * or High, and otherwise falls back to DeviceLevel. Each MaxVisible property indexes its
 * TMRenderSettings array with CurLevel, and assigning QualitySetting also refreshes
 * ParticleEnabled.
 */
using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 画面质量: 按设备档次和玩家的设置决定同屏显示的玩家、翅膀、宠物等的上限和是否显示粒子特效
    /// </summary>
    public class LGQualityManager
    {
        /// <summary>
        /// 各档次 (低, 中, 高) 的上限
        /// </summary>
        public class TMRenderSettings
        {
            /// <summary>
            /// Every array is read with (int)CurLevel as the index, so its three entries must line
            /// up with the numeric values of TMDeviceLevel.
            /// </summary>
            public int[] MaxVisiblePlayer = new int[] { 10, 20, 30 };
            public int[] MaxVisibleWings = new int[] { 5, 10, 20 };
            public int[] MaxVisiblePet = new int[] { 5, 10, 20 };
            public int[] MaxVisibleHunQi = new int[] { 5, 10, 20 };
            public int[] MaxVisibleQiZhi = new int[] { 5, 10, 20 };
            public int[] MaxVisibleShield = new int[] { 5, 10, 20 };
        }

        /// <summary>
        /// Static and mutable, so editing its arrays changes the limits returned everywhere.
        /// </summary>
        public static TMRenderSettings mRenderSettings = new TMRenderSettings();

        /// <summary>
        /// 处理器主频低于这个值 (MHz) 的设备算低档
        /// </summary>
        private const int LOW_DEVICE_FREQUENCY = 1500;
        /// <summary>
        /// Frequencies at or above 2200 MHz count as high.
        /// </summary>
        private const int HIGH_DEVICE_FREQUENCY = 2200;

        private static TMQualitySetting m_QualitySetting = TMQualitySetting.Auto;

        /// <summary>
        /// A value of -1 means no player override, and MaxVisiblePlayer then uses the level's table
        /// entry.
        /// </summary>
        private static int m_MaxVisiblePlayer = -1;

        /// <summary>
        /// 显示粒子特效
        /// </summary>
        public static bool ParticleEnabled = true;

        /// <summary>
        /// 设备档次 (按处理器主频)
        /// </summary>
        public static TMDeviceLevel DeviceLevel
        {
            get
            {
                int frequency = SystemInfo.processorFrequency;
                // A reading of 0 or below is treated as High. Otherwise 1499 gives Low, 1800 gives
                // Middle and 2200 gives High.
                if (frequency <= 0 || frequency >= HIGH_DEVICE_FREQUENCY)
                {
                    return TMDeviceLevel.High;
                }
                if (frequency < LOW_DEVICE_FREQUENCY)
                {
                    return TMDeviceLevel.Low;
                }
                return TMDeviceLevel.Middle;
            }
        }

        public static TMDeviceLevel GPULevel
        {
            // Returns the same processor-frequency ranking; there is no separate GPU check.
            get { return DeviceLevel; }
        }

        /// <summary>
        /// 低档设备: 用低精度的资源
        /// </summary>
        public static bool LowMem
        {
            get { return DeviceLevel == TMDeviceLevel.Low; }
        }

        /// <summary>
        /// 玩家选的画面质量
        /// </summary>
        public static TMQualitySetting QualitySetting
        {
            get { return m_QualitySetting; }
            set
            {
                m_QualitySetting = value;
                // Runs after the new value is stored, so CurLevel already reflects it; for
                // example, Auto on a 1200 MHz device turns particles off.
                ParticleEnabled = CurLevel != TMDeviceLevel.Low;
            }
        }

        /// <summary>
        /// 实际使用的档次: 自动时按设备
        /// </summary>
        private static TMDeviceLevel CurLevel
        {
            get
            {
                // Any other setting, such as Auto, falls through to the device level.
                switch (m_QualitySetting)
                {
                    case TMQualitySetting.Low:
                        return TMDeviceLevel.Low;
                    case TMQualitySetting.Middle:
                        return TMDeviceLevel.Middle;
                    case TMQualitySetting.High:
                        return TMDeviceLevel.High;
                }
                return DeviceLevel;
            }
        }

        /// <summary>
        /// 同屏其他玩家的上限: 玩家设置过时用设置, 否则按档次
        /// </summary>
        public static int MaxVisiblePlayer
        {
            // A stored value of 0 or more overrides the table, including 0; assigning -1 restores
            // the per-level default.
            get { return m_MaxVisiblePlayer >= 0 ? m_MaxVisiblePlayer : mRenderSettings.MaxVisiblePlayer[(int)CurLevel]; }
            set { m_MaxVisiblePlayer = value; }
        }

        public static int MaxVisibleWings
        {
            // Unlike MaxVisiblePlayer, this and the other MaxVisible limits below have no override
            // and always follow CurLevel.
            get { return mRenderSettings.MaxVisibleWings[(int)CurLevel]; }
        }

        public static int MaxVisiblePet
        {
            get { return mRenderSettings.MaxVisiblePet[(int)CurLevel]; }
        }

        public static int MaxVisibleHunQi
        {
            get { return mRenderSettings.MaxVisibleHunQi[(int)CurLevel]; }
        }

        public static int MaxVisibleQiZhi
        {
            get { return mRenderSettings.MaxVisibleQiZhi[(int)CurLevel]; }
        }

        public static int MaxVisibleShield
        {
            get { return mRenderSettings.MaxVisibleShield[(int)CurLevel]; }
        }

        /// <summary>
        /// 登录场景用设备档次的设置
        /// </summary>
        public static void ApplyLoaderSceneSettings()
        {
            // Ignores QualitySetting and uses the raw device level, so a Low setting on a fast
            // device still leaves particles on until QualitySetting is assigned again.
            ParticleEnabled = DeviceLevel != TMDeviceLevel.Low;
        }
    }
}
