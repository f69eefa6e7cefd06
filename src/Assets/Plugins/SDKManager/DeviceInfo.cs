/*
 * Holds a snapshot of device and network details as plain strings, each kept in a private field
 * and exposed through a get/set property that stores and returns the value unchanged. Nothing here
 * fills, checks or formats the values, so every property stays null until some caller assigns it,
 * and consumers must handle null or empty strings. The fields are independent of each other, so
 * they can be set in any order.
 */
using System;

namespace Assets.Plugins.SDKManager
{
    /// <summary>
    /// 设备信息
    /// </summary>
    public class DeviceInfo
    {
        private string _netWorkType;        /* 网络信息 */
        private string _macAddress;         /* mac地址 */
        private string _phoneOperator;      /* 获取运营商代码 */
        private string _iMsi;               /* 获取运营商代码 */
        private string _deviceId;           /* 设备标识ID(IOS为IDFV) */
        /// <summary>
        /// Resolution is kept as one string, so width and height are not split or parsed here, and
        /// whatever format the source writes is returned as is.
        /// </summary>
        private string _widthAndHeight;     /* 屏幕分辨率 */
        /// <summary>
        /// Memory is text rather than a number, so any arithmetic or comparison needs parsing by
        /// the caller first.
        /// </summary>
        private string _memory;             /* 设备内存 */
        private string _osVersion;          /* 设备系统版本 */
        private string _phoneBrand;         /* 设备品牌(IOS为预留字段) */
        private string _phoneType;          /* 设备型号 */
        private string _osName;             /* 当前系统(IOS为iPhone) */

        /// <summary>
        /// Like every property in this class, the setter accepts any string, including null or
        /// empty, so the getter returns exactly the last assigned value.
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
        /// <summary>
        /// Nothing links OsName to OsVersion, so updating only one of them can leave the two out of
        /// step.
        /// </summary>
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
