using System;

namespace Assets.Plugins.SDKManager
{
    /// <summary>
    /// 设备信息
    /// </summary>
    public class DeviceInfo
    {
        /// <summary>
        /// Every field is a plain string with no parsing or validation, and each stays null until a
        /// platform layer assigns it.
        /// </summary>
        private string _netWorkType;        /* 网络信息 */
        private string _macAddress;         /* mac地址 */
        private string _phoneOperator;      /* 获取运营商代码 */
        /// <summary>
        /// This comment is the same as the one on _phoneOperator, but the two values are stored and
        /// exposed separately.
        /// </summary>
        private string _iMsi;               /* 获取运营商代码 */
        /// <summary>
        /// On iOS this holds the IDFV, so the same device can report a different ID on each
        /// platform.
        /// </summary>
        private string _deviceId;           /* 设备标识ID(IOS为IDFV) */
        /// <summary>
        /// Width and height share one string, so the format depends on whoever fills it.
        /// </summary>
        private string _widthAndHeight;     /* 屏幕分辨率 */
        private string _memory;             /* 设备内存 */
        private string _osVersion;          /* 设备系统版本 */
        /// <summary>
        /// On iOS this is a reserved field, so callers should not rely on it there.
        /// </summary>
        private string _phoneBrand;         /* 设备品牌(IOS为预留字段) */
        private string _phoneType;          /* 设备型号 */
        /// <summary>
        /// On iOS this reads iPhone, not the OS name.
        /// </summary>
        private string _osName;             /* 当前系统(IOS为iPhone) */

        /// <summary>
        /// Each property below only reads or writes its backing field, so setters accept null and
        /// empty values unchanged.
        /// </summary>
        public string NetWorkType
        {
            get
            {
                return _netWorkType;
            }
            set
            {
                _netWorkType = value;
            }
        }
        public string MacAddress
        {
            get
            {
                return _macAddress;
            }
            set
            {
                _macAddress = value;
            }
        }
        public string PhoneOperator
        {
            get
            {
                return _phoneOperator;
            }
            set
            {
                _phoneOperator = value;
            }
        }
        public string IMsi
        {
            get
            {
                return _iMsi;
            }
            set
            {
                _iMsi = value;
            }
        }
        public string DeviceId
        {
            get
            {
                return _deviceId;
            }
            set
            {
                _deviceId = value;
            }
        }
        public string WidthAndHeight
        {
            get
            {
                return _widthAndHeight;
            }
            set
            {
                _widthAndHeight = value;
            }
        }
        public string Memory
        {
            get
            {
                return _memory;
            }
            set
            {
                _memory = value;
            }
        }
        public string OsVersion
        {
            get
            {
                return _osVersion;
            }
            set
            {
                _osVersion = value;
            }
        }
        public string PhoneBrand
        {
            get
            {
                return _phoneBrand;
            }
            set
            {
                _phoneBrand = value;
            }
        }
        public string PhoneType
        {
            get
            {
                return _phoneType;
            }
            set
            {
                _phoneType = value;
            }
        }
        public string OsName
        {
            get
            {
                return _osName;
            }
            set
            {
                _osName = value;
            }
        }
    }
}
